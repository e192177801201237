(id, searchOptions) => {
  const messages = window.WWebJS.chatMessages(window.WWebJS.chat(id._serialized));
  const limit = searchOptions && searchOptions.limit;
  return (limit ? messages.slice(-limit) : messages).map(window.WWebJS.getMessageModel);
}
