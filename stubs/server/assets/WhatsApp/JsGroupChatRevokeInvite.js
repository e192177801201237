(groupId) => {
  const group = window.WWebJS.group(groupId);
  window.WWebJS.requireAdmin(group);
  group.groupMetadata.inviteCode = Math.random().toString(36).slice(2, 12) + Date.now().toString(36);
  return group.groupMetadata.inviteCode;
}
