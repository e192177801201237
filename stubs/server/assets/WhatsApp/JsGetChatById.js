(chatId) => {
  const chat = window.Store.Chat.get(chatId);
  return chat ? window.WWebJS.getChatModel(chat) : null;
}
