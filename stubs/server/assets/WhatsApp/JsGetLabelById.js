(labelId) => window.Store.Label.get(labelId) || null
