() => window.Store.Label.getModelsArray()
