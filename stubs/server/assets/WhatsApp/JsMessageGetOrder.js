(orderId, token, chatId) => {
  window.WWebJS.chat(chatId);
  const order = window.Store.Order.get(orderId);
  return order && order.token === token ? order : null;
}
