(groupId, participantIds) => window.WWebJS.changeParticipants(groupId, participantIds, null, (meta, id, member) => {
  if (!member) return { code: 404, message: 'Not a participant' };
  if (member.isSuperAdmin) return { code: 406, message: 'The group creator stays an admin' };
  member.isAdmin = false;
  return { code: 200, message: 'Demoted' };
})
