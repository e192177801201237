(inviteCode) => {
  const invite = window.Store.GroupInvite.get(inviteCode);
  const group = window.Store.Chat.getModelsArray().find((c) => c.isGroup && c.groupMetadata.inviteCode === inviteCode);
  if (invite) return window.WWebJS.getGroupInfo(Object.assign({}, invite, { id: invite.gid }));
  return group ? window.WWebJS.getGroupInfo(group.groupMetadata) : null;
}
