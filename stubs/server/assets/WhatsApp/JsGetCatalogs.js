() => JSON.stringify(window.Store.Product.getModelsArray().map((p) => ({
  Id: p.id, Name: p.name, Description: p.description, PriceAmount1000: Number(p.price) * 1000, CatalogWid: p.owner,
})))
