(groupId, participantIds) => window.WWebJS.changeParticipants(groupId, participantIds, null, (meta, id, member) => {
  if (!member) return { code: 404, message: 'Not a participant' };
  member.isAdmin = true;
  return { code: 200, message: 'Promoted' };
})
