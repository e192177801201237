(chatId) => {
  const chat = window.WWebJS.chat(chatId);
  window.Store.Chat.change(chat, { pin: false });
  return true;
}
