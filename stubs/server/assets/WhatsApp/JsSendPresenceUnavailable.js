() => {
  window.Store.Conn.presence = 'unavailable';
  return true;
}
