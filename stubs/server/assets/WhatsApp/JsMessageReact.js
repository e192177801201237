(msgId, reaction) => {
  const msg = window.WWebJS.msg(msgId);
  const me = window.WWebJS.me();
  const reactions = (msg.reactions || []).filter((r) => r.senderId !== me);
  if (reaction) reactions.push({ senderId: me, reaction, t: Math.floor(Date.now() / 1000) });
  window.Store.Msg.change(msg, { reactions });
  return true;
}
