(msgId) => {
  const msg = window.Store.Msg.get(msgId);
  if (!msg || msg.type !== 'payment') return null;
  const { paymentCurrency, paymentAmount1000, paymentMessageReceiverJid, paymentTransactionTimestamp, paymentStatus, paymentTxnStatus, paymentNoteMsg } = msg;
  return {
    id: msg.id._serialized, paymentCurrency, paymentAmount1000, paymentMessageReceiverJid, paymentTransactionTimestamp,
    paymentStatus, paymentTxnStatus, paymentNoteMsg,
  };
}
