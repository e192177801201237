(msgId) => {
  const msg = window.WWebJS.msg(msgId);
  Object.assign(window.Store.Cmd, { chat: msg.id.remote, msg: msg.id._serialized, drawer: 'message-info' });
  return true;
}
