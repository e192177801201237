(msgId) => {
  window.Store.Msg.change(window.WWebJS.msg(msgId), { star: true });
  return true;
}
