(chatId) => {
  window.Store.Chat.change(window.WWebJS.chat(chatId), { chatState: null });
  return true;
}
