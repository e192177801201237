window.mR = moduleRaid();
window.Store = Object.assign({}, window.mR.findModule('Msg')[0]);
window.Store.Conn = window.mR.findModule('Conn')[0].Conn;
window.Store.AppState = window.mR.findModule('Socket')[0].Socket;
true;
