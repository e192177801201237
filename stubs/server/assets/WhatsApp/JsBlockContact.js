(contactId) => {
  window.Store.Contact.change(window.WWebJS.contact(contactId), { blocked: true });
  return true;
}
