(chatId) => {
  const chat = window.Store.Chat.get(chatId);
  return chat && chat.isGroup ? window.WWebJS.getChatModel(chat) : null;
}
