(labelId) => window.Store.Chat.getModelsArray().filter((c) => c.labels.includes(labelId)).map(window.WWebJS.getChatModel)
