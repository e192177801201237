(chatId) => {
  window.Store.Chat.change(window.WWebJS.chat(chatId), { chatState: 'recording' });
  return true;
}
