(groupId) => {
  const group = window.WWebJS.group(groupId);
  const me = window.WWebJS.participant(group, window.WWebJS.me());
  if (!me) throw new Error(`You are not a participant of ${groupId}`);
  group.groupMetadata.participants = group.groupMetadata.participants.filter((p) => p !== me);
  window.WWebJS.notify(group, 'leave', [window.WWebJS.me()]);
  return true;
}
