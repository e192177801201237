() => {
  window.Store.Conn.presence = 'available';
  return true;
}
