(query, page, limit, chatId) => {
  const text = String(query || '').toLowerCase();
  const size = limit || 20;
  const found = window.Store.Msg.getModelsArray()
    .filter((m) => (!chatId || m.id.remote === chatId) && String(m.caption || m.body || '').toLowerCase().includes(text))
    .sort((a, b) => b.t - a.t);
  return found.slice(((page || 1) - 1) * size, (page || 1) * size).map(window.WWebJS.getMessageModel);
}
