window.WWebJS = {
  ackNames: { '-1': 'ACK_ERROR', 0: 'ACK_PENDING', 1: 'ACK_SERVER', 2: 'ACK_DEVICE', 3: 'ACK_READ', 4: 'ACK_PLAYED' },
  getMessageModel: (msg) => Object.assign({}, msg, { ack: window.WWebJS.ackNames[msg.ack] }),
};
true;
