(msgId) => {
  const msg = window.Store.Msg.get(msgId);
  return msg ? window.WWebJS.getMessageModel(msg) : null;
}
