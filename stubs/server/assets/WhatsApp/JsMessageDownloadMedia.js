(msgId) => {
  const msg = window.Store.Msg.get(msgId);
  return msg && msg.mediaData ? { mimetype: msg.mediaData.mimetype, data: msg.mediaData.data, filename: msg.mediaData.filename } : null;
}
