() => window.Store.Contact.getModelsArray().filter((c) => c.blocked).map(window.WWebJS.getContactModel)
