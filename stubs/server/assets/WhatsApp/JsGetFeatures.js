() => Object.assign({}, window.Store.Conn.features)
