(msgId, chatId) => {
  const msg = window.WWebJS.msg(msgId);
  const chat = window.WWebJS.chat(chatId);
  const copy = window.WWebJS.sendMessage(chat, msg.body, msg.mediaData ? { attachment: msg.mediaData, caption: msg.caption } : {});
  window.Store.Msg.change(copy, { type: msg.type, isForwarded: true, forwardingScore: (msg.forwardingScore || 0) + 1 });
  return window.WWebJS.getMessageModel(copy);
}
