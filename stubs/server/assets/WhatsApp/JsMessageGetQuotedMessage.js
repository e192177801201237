(msgId) => {
  const msg = window.WWebJS.msg(msgId);
  const quoted = window.WWebJS.quotedMsg(msg);
  return quoted ? window.WWebJS.getMessageModel(quoted) : null;
}
