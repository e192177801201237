window.WWebJS = {
  ackNames: { '-1': 'ACK_ERROR', 0: 'ACK_PENDING', 1: 'ACK_SERVER', 2: 'ACK_DEVICE', 3: 'ACK_READ', 4: 'ACK_PLAYED' },
  callingCodes: ['1', '7', '20', '27', '30', '31', '32', '33', '34', '36', '39', '40', '41', '43', '44', '45', '46', '47', '48', '49',
    '51', '52', '53', '54', '55', '56', '57', '58', '60', '61', '62', '63', '64', '65', '66', '81', '82', '84', '86', '90', '91', '92',
    '93', '94', '95', '98', '212', '213', '216', '234', '254', '351', '353', '358', '380', '852', '853', '855', '856', '880', '886',
    '960', '966', '971', '972', '974', '977'],

  wid: (serialized) => {
    const [user, server] = serialized.split('@');
    return { server, user, _serialized: serialized };
  },
  me: () => window.Store.Conn.wid._serialized,
  find: (collection, id, what) => {
    const model = window.Store[collection].get(id);
    if (!model) throw new Error(`${what} not found: ${id}`);
    return model;
  },
  chat: (id) => window.WWebJS.find('Chat', id, 'Chat'),
  contact: (id) => window.WWebJS.find('Contact', id, 'Contact'),
  msg: (id) => window.WWebJS.find('Msg', id, 'Message'),
  group: (id) => {
    const chat = window.WWebJS.chat(id);
    if (!chat.isGroup) throw new Error(`Not a group: ${id}`);
    return chat;
  },
  quotedMsg: (msg) => msg.quotedMsgId && window.Store.Msg.getModelsArray().find((m) => m.id.id === msg.quotedMsgId && m.id.remote === msg.id.remote),
  // The country calling code a number starts with (the longest known one), or undefined.
  callingCode: (number) => {
    const digits = String(number).split('@')[0].replace(/\D/g, '');
    return [3, 2, 1].map((n) => digits.slice(0, n)).find((code) => window.WWebJS.callingCodes.includes(code));
  },
  chatMessages: (chat) => window.Store.Msg.getModelsArray().filter((m) => m.id.remote === chat.id._serialized).sort((a, b) => a.t - b.t),

  participant: (group, id) => group.groupMetadata.participants.find((p) => p.id._serialized === id),
  isAdmin: (group) => {
    const me = window.WWebJS.participant(group, window.WWebJS.me());
    return !!me && me.isAdmin;
  },
  // A group I left, or one where only admins send and I am none, is read-only for me.
  isReadOnly: (chat) => {
    if (!chat.isGroup) return false;
    const member = window.WWebJS.participant(chat, window.WWebJS.me());
    return !member || (chat.groupMetadata.announce && !member.isAdmin);
  },
  requireAdmin: (group) => {
    if (!window.WWebJS.isAdmin(group)) throw new Error(`You are not an admin of ${group.id._serialized}`);
  },
  // A group event (subtype add, remove, leave, subject, description, announce, restrict) by me,
  // which comes from the group.
  notify: (group, subtype, recipientIds) => window.Store.SendMessage.addMsg(group,
    { author: window.WWebJS.me(), isNewMsg: true, type: 'gp2', subtype, recipientIds: recipientIds || [] }),

  // Changes each participant (change gives its {code, message}); the ones changed (code 200) make
  // a group event when subtype is given. Only admins change participants.
  changeParticipants: (groupId, participantIds, subtype, change) => {
    const group = window.WWebJS.group(groupId);
    window.WWebJS.requireAdmin(group);
    const result = {};
    participantIds.forEach((id) => { result[id] = change(group.groupMetadata, id, window.WWebJS.participant(group, id)); });
    const done = participantIds.filter((id) => result[id].code === 200);
    if (subtype && done.length) window.WWebJS.notify(group, subtype, done);
    return result;
  },
  // Sets a group's subject, description or setting; false when only admins may (always for the
  // settings, for subject and description when the group is restricted) and I am none.
  setGroupInfo: (groupId, field, value, subtype, adminsOnly) => {
    const group = window.WWebJS.group(groupId);
    if ((adminsOnly || group.groupMetadata.restrict) && !window.WWebJS.isAdmin(group)) return false;
    group.groupMetadata[field] = value;
    if (field === 'subject') window.Store.Chat.change(group, { name: value });
    window.WWebJS.notify(group, subtype);
    return true;
  },
  setFeatures: (features, value) => {
    const known = window.Store.Conn.features;
    const unknown = features.filter((f) => !(f in known));
    if (unknown.length) throw new Error(`Unknown feature: ${unknown.join(', ')}`);
    features.forEach((f) => { known[f] = value; });
    return String(value);
  },

  getMessageModel: (msg) => {
    const model = Object.assign({}, msg, { ack: window.WWebJS.ackNames[msg.ack] });
    delete model.mediaData;
    const quoted = window.WWebJS.quotedMsg(msg);
    if (quoted) model.quotedMsg = { id: quoted.id, type: quoted.type, body: quoted.body };
    model.mentionedIds = msg.mentionedJidList || [];
    if (msg.type === 'groups_v4_invite') {
      model.inviteV4 = { inviteCode: msg.inviteCode, inviteCodeExp: msg.inviteCodeExp, groupId: msg.inviteGrp, groupName: msg.inviteGrpName, fromId: msg.from, toId: msg.to };
    }
    return model;
  },
  getChatModel: (chat) => {
    const last = window.WWebJS.chatMessages(chat).pop();
    return Object.assign({}, chat, {
      formattedTitle: chat.name, isReadOnly: window.WWebJS.isReadOnly(chat), lastMessage: last ? window.WWebJS.getMessageModel(last) : null,
    });
  },
  getContactModel: (contact) => Object.assign({
    userid: contact.id.user, number: contact.id.user, isMe: false, isUser: true, isGroup: false, isWAContact: true, labels: [], type: 'in',
  }, contact, { isBlocked: !!contact.blocked }),
  getGroupInfo: (meta) => ({
    id: meta.id, subject: meta.subject, owner: meta.owner, creation: meta.creation, desc: meta.desc,
    size: meta.participants.length, participants: meta.participants,
  }),

  // Joins a group known by invite code (only groups not joined are invited this way).
  join: (code) => {
    const invite = window.WWebJS.find('GroupInvite', code, 'Invite code');
    const meta = Object.assign({}, invite, { id: invite.gid, inviteCode: code,
      participants: invite.participants.concat([{ id: window.Store.Conn.wid, isAdmin: false, isSuperAdmin: false }]) });
    delete meta.gid;
    window.Store.GroupInvite.remove(invite, true);
    window.Store.ChatFactory.newChat(meta.id._serialized, {}, meta);
    return meta.id;
  },

  // Throws unless I may write to the chat: not to a group that is read-only for me, nor to a
  // contact I blocked.
  canSend: (chat) => {
    if (window.WWebJS.isReadOnly(chat)) throw new Error(`Only admins can send messages to ${chat.id._serialized}`);
    if (!chat.isGroup && window.Store.Contact.get(chat.id._serialized).blocked) throw new Error(`Unblock ${chat.id._serialized} to send a message`);
  },
  // Sends content (text) or what options carry (attachment, location, contactCard, buttons, list) to chat.
  sendMessage: (chat, content, options) => {
    const o = options || {};
    window.WWebJS.canSend(chat);
    const props = { fromMe: true, isNewMsg: true, type: 'chat', body: content };
    const quoted = o.quotedMessageId && window.Store.Msg.get(o.quotedMessageId);
    if (quoted && quoted.id.remote === chat.id._serialized) props.quotedMsgId = quoted.id.id;
    if (o.mentionedJidList && o.mentionedJidList.length) props.mentionedJidList = o.mentionedJidList;
    const att = o.attachment;
    if (att && att.data) {
      const kind = (att.mimetype || '').split('/')[0];
      let type = { image: 'image', video: 'video', audio: o.sendAudioAsVoice ? 'ptt' : 'audio' }[kind] || 'document';
      if (o.sendMediaAsDocument) type = 'document';
      if (o.sendMediaAsSticker && kind === 'image') type = 'sticker';
      Object.assign(props, { type, body: '', caption: type === 'sticker' ? undefined : o.caption, isGif: type === 'video' && !!o.sendVideoAsGif,
        media: { mimetype: att.mimetype, data: att.data, filename: att.filename } });
    } else if (o.location) {
      Object.assign(props, { type: 'location', body: '', lat: o.location.latitude, lng: o.location.longitude, loc: o.location.description });
    } else if (o.contactCard) {
      const c = window.WWebJS.contact(o.contactCard);
      const name = c.name || c.pushname || c.id.user;
      Object.assign(props, { type: 'vcard', vcardFormattedName: name,
        body: `BEGIN:VCARD\nVERSION:3.0\nFN:${name}\nTEL;type=CELL;waid=${c.id.user}:+${c.id.user}\nEND:VCARD` });
    } else if (o.list) {
      const { body, buttonText, sections, title, footer } = o.list;
      Object.assign(props, { type: 'list', body, list: { buttonText, sections, title, description: body, footer } });
    }
    if (o.buttons) {
      Object.assign(props, { title: o.buttons.title, footer: o.buttons.footer,
        dynamicReplyButtons: (o.buttons.buttons || []).map((b) => ({ buttonId: b.id, buttonText: { displayText: b.body } })) });
      if (typeof o.buttons.body === 'string') props.body = o.buttons.body;
    }
    if (props.type === 'chat' && !props.body) throw new Error('The message is empty');
    return window.Store.SendMessage.addMsg(chat, props);
  },
};
true;
