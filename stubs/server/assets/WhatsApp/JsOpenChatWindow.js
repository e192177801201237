(chatId) => {
  Object.assign(window.Store.Cmd, { chat: window.WWebJS.chat(chatId).id._serialized, drawer: null, msg: null });
  return true;
}
