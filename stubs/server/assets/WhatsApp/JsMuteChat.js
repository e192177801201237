(chatId, timestamp) => {
  const chat = window.WWebJS.chat(chatId);
  window.Store.Chat.change(chat, { isMuted: true, muteExpiration: Math.floor(timestamp / 1000) });
  return true;
}
