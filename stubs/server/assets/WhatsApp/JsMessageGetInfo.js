(msgId) => {
  const msg = window.WWebJS.msg(msgId);
  if (!msg.id.fromMe) return null;
  const chat = window.WWebJS.chat(msg.id.remote);
  const me = window.WWebJS.me();
  const recipients = chat.isGroup ? chat.groupMetadata.participants.map((p) => p.id).filter((id) => id._serialized !== me) : [chat.id];
  const list = (ack) => (msg.ack >= ack ? recipients.map((id) => ({ id, t: msg.t })) : []);
  const delivery = list(2), read = list(3), played = msg.type === 'ptt' ? list(4) : [];
  return {
    delivery, deliveryRemaining: recipients.length - delivery.length, read, readRemaining: recipients.length - read.length,
    played, playedRemaining: msg.type === 'ptt' ? recipients.length - played.length : 0,
  };
}
