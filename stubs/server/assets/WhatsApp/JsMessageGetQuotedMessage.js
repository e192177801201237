(msgId) => {
  const msg = window.WWebJS.msg(msgId);
  const quoted = msg.quotedMsgId && window.Store.Msg.getModelsArray().find((m) => m.id.id === msg.quotedMsgId && m.id.remote === msg.id.remote);
  return quoted ? window.WWebJS.getMessageModel(quoted) : null;
}
