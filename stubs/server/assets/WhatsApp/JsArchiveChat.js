(chatId) => {
  const chat = window.WWebJS.chat(chatId);
  window.Store.Chat.change(chat, { archive: true });
  return true;
}
