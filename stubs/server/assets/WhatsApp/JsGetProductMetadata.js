(productId) => window.Store.Product.get(productId) || null
