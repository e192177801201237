(chatId) => {
  const chat = window.WWebJS.chat(chatId);
  window.WWebJS.chatMessages(chat).forEach((m) => window.Store.Msg.remove(m, true));
  return true;
}
