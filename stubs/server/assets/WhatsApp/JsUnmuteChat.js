(chatId) => {
  window.Store.Chat.change(window.WWebJS.chat(chatId), { isMuted: false, muteExpiration: 0 });
  return true;
}
