(inviteCode) => window.WWebJS.join(inviteCode)
