(chatId) => {
  Object.assign(window.Store.Cmd, { chat: window.WWebJS.chat(chatId).id._serialized, drawer: 'chat-info' });
  return true;
}
