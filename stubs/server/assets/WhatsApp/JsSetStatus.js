(status) => {
  window.Store.Conn.status = status;
  window.Store.Contact.change(window.WWebJS.contact(window.WWebJS.me()), { about: status });
  return true;
}
