(groupId, adminsOnly) => window.WWebJS.setGroupInfo(groupId, 'announce', adminsOnly, 'announce', true)
