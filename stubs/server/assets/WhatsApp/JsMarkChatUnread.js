(chatId) => {
  const chat = window.WWebJS.chat(chatId);
  window.Store.Chat.change(chat, { unreadCount: Math.max(chat.unreadCount, 1) });
  return true;
}
