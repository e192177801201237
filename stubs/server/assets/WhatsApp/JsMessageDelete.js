(msgId, everyone) => {
  const msg = window.WWebJS.msg(msgId);
  if (everyone && !msg.id.fromMe) throw new Error('Only your own messages can be deleted for everyone');
  if (everyone) {
    window.Store.Msg.change(msg, { type: 'revoked', body: '', caption: undefined, mediaData: undefined, mediaKey: undefined });
  } else {
    window.Store.Msg.remove(msg);
  }
  return true;
}
