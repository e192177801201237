(chatId, content, options, sendSeen) => {
  const chat = window.Store.Chat.get(chatId) || (chatId.endsWith('@c.us') && window.Store.Contact.get(chatId)
    ? window.Store.ChatFactory.newChat(chatId) : window.WWebJS.chat(chatId));
  if (sendSeen) window.Store.Chat.change(chat, { unreadCount: 0 });
  return window.WWebJS.getMessageModel(window.WWebJS.sendMessage(chat, content, options));
}
