(displayName) => {
  if (!displayName || !displayName.trim()) return false;
  window.Store.Conn.pushname = displayName;
  window.Store.Contact.change(window.WWebJS.contact(window.WWebJS.me()), { pushname: displayName });
  return true;
}
