(chatId) => {
  const chat = window.WWebJS.chat(chatId);
  return chat.labels.map((id) => window.Store.Label.get(id)).filter((l) => l);
}
