(name, participants) => {
  const me = window.Store.Conn.wid;
  const missingParticipants = {};
  const members = [{ id: me, isAdmin: true, isSuperAdmin: true }];
  participants.forEach((id) => {
    if (window.Store.Contact.get(id)) members.push({ id: window.WWebJS.wid(id), isAdmin: false, isSuperAdmin: false });
    else missingParticipants[id] = { code: 404, message: 'The number is not on WhatsApp' };
  });
  const gid = window.WWebJS.wid('1203630' + Date.now() + '@g.us');
  const inviteCode = Math.random().toString(36).slice(2, 12) + Date.now().toString(36);
  window.Store.ChatFactory.newChat(gid._serialized, {}, {
    id: gid, subject: name, owner: me, creation: Math.floor(Date.now() / 1000), desc: '', inviteCode,
    announce: false, restrict: false, participants: members,
  });
  return { gid, missingParticipants };
}
