() => ({ battery: window.Store.Conn.battery, plugged: window.Store.Conn.plugged })
