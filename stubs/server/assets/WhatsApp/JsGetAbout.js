(contactId) => {
  const contact = window.Store.Contact.get(contactId);
  return contact && contact.about !== undefined ? { status: contact.about } : null;
}
