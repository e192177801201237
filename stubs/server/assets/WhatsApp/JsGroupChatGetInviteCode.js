(groupId) => {
  const group = window.WWebJS.group(groupId);
  window.WWebJS.requireAdmin(group);
  return group.groupMetadata.inviteCode;
}
