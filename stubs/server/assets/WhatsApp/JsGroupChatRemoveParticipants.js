(groupId, participantIds) => window.WWebJS.changeParticipants(groupId, participantIds, 'remove', (meta, id, member) => {
  if (!member) return { code: 404, message: 'Not a participant' };
  if (member.isSuperAdmin) return { code: 406, message: 'The group creator cannot be removed' };
  meta.participants = meta.participants.filter((p) => p !== member);
  return { code: 200, message: 'Removed' };
})
