// Stand-in for the WhatsApp Web page's script. Not linked (no WAToken1 in localStorage): shows a
// QR canvas (aria-label 'Scan me!') and asks the server every second whether it has been scanned
// (POST /wa/scan); once linked it keeps the session's four values in localStorage. Linked: holds
// the account in memory (seeded from data/wa.json: contacts, chats and groups, labels, messages,
// catalog, orders, invites), registers the page's modules in window.__wa_modules for the
// module-finding script (collections, connection, socket, drawers, chat and message factories),
// shows the intro image and the heading, and adds each message the server holds for it
// (POST /wa/incoming) to its chat.
'use strict';
(() => {
  const SESSION_KEYS = ['WABrowserId', 'WASecretBundle', 'WAToken1', 'WAToken2'];
  const app = document.getElementById('app');
  const api = (name, body) => fetch(name, body === undefined ? {} : {
    method: 'POST', headers: { 'Content-Type': 'application/json' }, body: JSON.stringify(body),
  }).then((r) => r.json());

  class Emitter {
    constructor() { this._listeners = {}; }
    on(event, fn) { (this._listeners[event] = this._listeners[event] || []).push(fn); }
    off(event, fn) { this._listeners[event] = (this._listeners[event] || []).filter((f) => f !== fn); }
    emit(event, ...args) { (this._listeners[event] || []).forEach((fn) => fn(...args)); }
  }

  // Models by id; add, change and remove raise the events the Store's listeners take.
  class Collection extends Emitter {
    constructor() { super(); this._models = []; }
    get(id) { const key = id && id._serialized || id; return this._models.find((m) => m.id._serialized === key || m.id === key); }
    getModelsArray() { return this._models.slice(); }
    add(model) { this._models.push(model); this.emit('add', model); return model; }
    change(model, props) { Object.assign(model, props); this.emit('change', model); if ('type' in props) this.emit('change:type', model); }
    remove(model, silent) { this._models = this._models.filter((m) => m !== model); if (!silent) this.emit('remove', model); }
  }

  const wid = (serialized) => {
    const [user, server] = serialized.split('@');
    return { server, user, _serialized: serialized };
  };
  const newId = () => Array.from(crypto.getRandomValues(new Uint8Array(10)), (b) => b.toString(16).padStart(2, '0')).join('').toUpperCase();

  function showQr() {
    api('qr').then(({ ref }) => {
      app.innerHTML = `<div class="landing"><h2>Use WhatsApp on your computer</h2><div data-ref="${ref}">` +
        '<canvas aria-label="Scan me!" role="img" width="264" height="264"></canvas></div></div>';
      const g = app.querySelector('canvas').getContext('2d');
      g.fillStyle = '#fff';
      g.fillRect(0, 0, 264, 264);
      g.fillStyle = '#122e31';
      for (let i = 0; i < 33 * 33; i++) if (parseInt(ref[i % ref.length], 16) & (1 << (i % 4))) g.fillRect((i % 33) * 8, Math.floor(i / 33) * 8, 8, 8);
      const timer = setInterval(() => api('qr/' + ref).then((state) => {
        if (!state.linked) return;
        clearInterval(timer);
        SESSION_KEYS.forEach((key) => localStorage.setItem(key, state.session[key]));
        showMain();
      }), 1000);
    });
  }

  function showMain() {
    api('account').then((account) => {
      const me = wid(account.me.user + '@c.us');
      const Msg = new Collection(), Chat = new Collection(), Contact = new Collection(), Label = new Collection();
      const Product = new Collection(), Order = new Collection(), GroupInvite = new Collection();
      const now = () => Math.floor(Date.now() / 1000);
      const metadata = (g) => ({
        id: wid(g.id), subject: g.subject, owner: wid(g.owner), creation: g.creation, desc: g.desc, inviteCode: g.inviteCode,
        announce: !!g.announce, restrict: !!g.restrict, participants: g.participants.map((p) => Object.assign({}, p, { id: wid(p.id) })),
      });
      const title = (contact) => contact.name || contact.verifiedName || contact.pushname || contact.id.user;

      // A chat for an id: a group from its metadata, a person from their contact (added when unknown).
      const newChat = (id, props, groupMetadata) => {
        const contact = groupMetadata ? null : Contact.get(id) || Contact.add({ id: wid(id), pushname: '', isMyContact: false });
        return Chat.add(Object.assign({
          id: wid(id), name: groupMetadata ? groupMetadata.subject : title(contact), isGroup: !!groupMetadata, isReadOnly: false,
          unreadCount: 0, t: groupMetadata ? groupMetadata.creation : 0, archive: false, pin: false, isMuted: false,
          muteExpiration: 0, labels: [], chatState: null,
        }, groupMetadata ? { groupMetadata, creation: groupMetadata.creation } : {}, props));
      };

      // Adds a message to a chat as sent (fromMe) or received from the chat's contact (or author in
      // a group, as group events are); media ({mimetype, data, filename}) stays in the model for
      // downloading.
      const addMsg = (chat, props) => {
        const { id: key = newId(), fromMe = false, media, isNewMsg = false } = props;
        const remote = chat.id._serialized;
        const author = chat.isGroup ? (fromMe ? me._serialized : props.author) : undefined;
        const sender = fromMe ? null : Contact.get(author || remote);
        const msg = Object.assign({ type: 'chat', t: now(), ack: fromMe ? 1 : 3, star: false }, props, {
          id: { fromMe, remote, id: key, _serialized: `${fromMe}_${remote}_${key}` },
          from: fromMe ? me._serialized : remote, to: fromMe ? remote : me._serialized, author, isNewMsg,
          notifyName: sender && sender.pushname ? sender.pushname : undefined,
        });
        delete msg.fromMe; delete msg.media; delete msg.chat;
        if (media) {
          Object.assign(msg, {
            mediaKey: btoa(newId()), directPath: `/v/t62.7118-24/${key}.enc`, mimetype: media.mimetype,
            filename: media.filename, size: atob(media.data).length, mediaData: media,
          });
        }
        const unread = !fromMe && isNewMsg && msg.type !== 'gp2' ? 1 : 0;
        Chat.change(chat, { t: Math.max(chat.t, msg.t), unreadCount: chat.unreadCount + unread });
        return Msg.add(msg);
      };

      Contact.add({ id: me, pushname: account.me.pushname, isMe: true, isMyContact: false, about: account.me.status });
      account.contacts.forEach((c) => Contact.add(Object.assign({ isMyContact: false, blocked: false }, c, { id: wid(c.id) })));
      account.labels.forEach((l) => Label.add(Object.assign({}, l)));
      account.catalog.forEach((p) => Product.add(Object.assign({}, p, { owner: me._serialized })));
      account.orders.forEach((o) => Order.add(Object.assign({}, o, { id: o.orderId })));
      account.invites.forEach((g) => GroupInvite.add(Object.assign(metadata(g), { id: g.inviteCode, gid: wid(g.id) })));
      account.chats.forEach((c) => {
        const group = account.groups.find((g) => g.id === c.id);
        newChat(c.id, Object.assign({}, c, { id: wid(c.id) }), group && metadata(group));
      });
      account.messages.forEach((m) => addMsg(Chat.get(m.chat), m));

      const Conn = {
        wid: me, pushname: account.me.pushname, platform: account.me.platform, status: account.me.status,
        battery: account.me.battery, plugged: account.me.plugged, presence: 'available', features: Object.assign({}, account.features),
      };
      window.Debug = { VERSION: account.version };
      window.__wa_modules = {
        WAWebCollections: { Msg, Chat, Contact, Label, Product, Order, GroupInvite },
        WAWebConnModel: { Conn },
        WAWebSocketModel: { Socket: { state: 'CONNECTED' } },
        WAWebCmd: { Cmd: { chat: null, drawer: null, msg: null } },
        WAWebChatFactory: { newChat, metadata },
        WAWebSendMsgChatAction: { addMsg },
      };
      app.innerHTML = '<div class="app-wrapper-web"><div class="intro">' +
        '<div class="intro-image" data-asset-intro-image-light="true"></div><h1>WhatsApp Web</h1>' +
        '<p>Send and receive messages without keeping your phone online.</p></div></div>';
      setInterval(() => api('incoming').then((messages) => messages.forEach((m) => {
        const chat = Chat.get(m.from) || newChat(m.from);
        const props = { type: m.type, body: m.body, author: m.author, isNewMsg: true };
        if (m.data) Object.assign(props, { media: { mimetype: m.mimetype, data: m.data, filename: m.filename }, caption: m.body });
        addMsg(chat, props);
      })), 1000);
    });
  }

  if (localStorage.getItem('WAToken1')) showMain(); else showQr();
})();
