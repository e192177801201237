(groupId, participantIds) => window.WWebJS.changeParticipants(groupId, participantIds, 'add', (meta, id, member) => {
  if (member) return { code: 409, message: 'Already a participant' };
  if (!window.Store.Contact.get(id)) return { code: 404, message: 'The number is not on WhatsApp' };
  meta.participants.push({ id: window.WWebJS.wid(id), isAdmin: false, isSuperAdmin: false });
  return { code: 200, message: 'Added' };
})
