() => window.Store.Chat.getModelsArray().map(window.WWebJS.getChatModel)
