(number) => {
  const contact = window.Store.Contact.get(number);
  return contact ? contact.id : null;
}
