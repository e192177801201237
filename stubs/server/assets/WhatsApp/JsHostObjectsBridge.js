(() => {
  const bridge = window.chrome.webview.hostObjects.bridge;
  const model = (msg) => JSON.stringify(window.WWebJS.getMessageModel(msg));
  window.Store.Msg.on('add', (msg) => { if (msg.isNewMsg) bridge.onAddMessageEvent(model(msg)); });
  window.Store.Msg.on('change', (msg) => bridge.onChangeMessageEvent(model(msg)));
  window.Store.Msg.on('change:type', (msg) => bridge.onChangeMessageTypeEvent(model(msg)));
  window.Store.Msg.on('remove', (msg) => bridge.onRemoveMessageEvent(model(msg)));
  return true;
})()
