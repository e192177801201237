(groupId, subject) => window.WWebJS.setGroupInfo(groupId, 'subject', subject, 'subject', false)
