(groupId, adminsOnly) => window.WWebJS.setGroupInfo(groupId, 'restrict', adminsOnly, 'restrict', true)
