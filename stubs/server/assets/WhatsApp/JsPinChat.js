(chatId) => {
  const chat = window.WWebJS.chat(chatId);
  if (chat.pin) return true;
  // At most three chats are pinned at a time.
  if (window.Store.Chat.getModelsArray().filter((c) => c.pin).length >= 3) return false;
  window.Store.Chat.change(chat, { pin: true });
  return true;
}
