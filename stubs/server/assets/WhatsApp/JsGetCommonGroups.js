(contactId) => window.Store.Chat.getModelsArray()
  .filter((c) => c.isGroup && window.WWebJS.participant(c, contactId) && window.WWebJS.participant(c, window.WWebJS.me()))
  .map((c) => c.id)
