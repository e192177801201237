(chatId) => {
  window.Store.Chat.change(window.WWebJS.chat(chatId), { chatState: 'typing' });
  return true;
}
