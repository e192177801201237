(contactId) => {
  window.Store.Contact.change(window.WWebJS.contact(contactId), { blocked: false });
  return true;
}
