() => {
  const conn = window.Store.Conn;
  return { id: conn.wid._serialized, platform: conn.platform, pushname: conn.pushname, wid: conn.wid };
}
