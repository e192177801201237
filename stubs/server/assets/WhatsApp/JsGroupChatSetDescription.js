(groupId, description) => window.WWebJS.setGroupInfo(groupId, 'desc', description, 'description', false)
