(msgId) => {
  window.Store.Msg.change(window.WWebJS.msg(msgId), { star: false });
  return true;
}
