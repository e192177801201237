(contactId) => {
  const contact = window.Store.Contact.get(contactId);
  return contact ? window.WWebJS.getContactModel(contact) : null;
}
