(msgId, chatId) => {
  const msg = window.WWebJS.msg(msgId);
  if (msg.type === 'revoked') throw new Error('A deleted message cannot be forwarded');
  const chat = window.WWebJS.chat(chatId);
  window.WWebJS.canSend(chat);
  const { id, from, to, author, t, ack, star, notifyName, quotedMsgId, reactions, mediaData, ...content } = msg;
  const copy = window.Store.SendMessage.addMsg(chat, Object.assign(content, {
    fromMe: true, isNewMsg: true, isForwarded: true, forwardingScore: (msg.forwardingScore || 0) + 1, media: mediaData,
  }));
  return window.WWebJS.getMessageModel(copy);
}
