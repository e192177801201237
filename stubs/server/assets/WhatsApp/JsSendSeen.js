(chatId) => {
  const chat = window.Store.Chat.get(chatId);
  if (!chat) return false;
  window.Store.Chat.change(chat, { unreadCount: 0 });
  return true;
}
