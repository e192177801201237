() => window.Store.Contact.getModelsArray().map(window.WWebJS.getContactModel)
