(contactId) => {
  const contact = window.Store.Contact.get(contactId);
  return contact && contact.profilePicUrl ? { eurl: contact.profilePicUrl } : null;
}
