(inviteInfo) => {
  if (inviteInfo.inviteCodeExp < Date.now() / 1000) throw new Error('Expired invite code');
  return window.WWebJS.join(inviteInfo.inviteCode);
}
