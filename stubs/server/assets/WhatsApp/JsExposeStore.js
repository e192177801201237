window.mR = moduleRaid();
window.Store = Object.assign({}, window.mR.findModule('Msg')[0]);
window.Store.Conn = window.mR.findModule('Conn')[0].Conn;
window.Store.AppState = window.mR.findModule('Socket')[0].Socket;
window.Store.Cmd = window.mR.findModule('Cmd')[0].Cmd;
window.Store.ChatFactory = window.mR.findModule('newChat')[0];
window.Store.SendMessage = window.mR.findModule('addMsg')[0];
true;
