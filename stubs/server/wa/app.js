// Stand-in for the WhatsApp Web page's script. Not linked (no WAToken1 in localStorage): shows a
// QR canvas (aria-label 'Scan me!') and asks the server every second whether it has been scanned
// (POST /wa/scan); once linked it keeps the session's four values in localStorage. Linked: holds
// the account in memory (seeded from data/wa.json), registers the page's modules in
// window.__wa_modules for the module-finding script, shows the intro image and the heading, and
// adds each message the server holds for it (POST /wa/incoming) to the Msg collection.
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
    remove(model) { this._models = this._models.filter((m) => m !== model); this.emit('remove', model); }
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
      const Msg = new Collection(), Chat = new Collection(), Contact = new Collection();
      account.contacts.forEach((c) => Contact.add(Object.assign({}, c, { id: wid(c.id) })));
      window.__wa_modules = {
        WAWebCollections: { Msg, Chat, Contact },
        WAWebConnModel: { Conn: { wid: me, pushname: account.me.pushname, platform: account.me.platform } },
        WAWebSocketModel: { Socket: { state: 'CONNECTED' } },
      };
      app.innerHTML = '<div class="app-wrapper-web"><div class="intro">' +
        '<div class="intro-image" data-asset-intro-image-light="true"></div><h1>WhatsApp Web</h1>' +
        '<p>Send and receive messages without keeping your phone online.</p></div></div>';
      setInterval(() => api('incoming').then((messages) => messages.forEach((m) => {
        const id = newId();
        const contact = Contact.get(m.from);
        Msg.add({
          id: { fromMe: false, remote: m.from, id, _serialized: `false_${m.from}_${id}` },
          body: m.body, type: m.type, t: Math.floor(Date.now() / 1000), from: m.from, to: me._serialized,
          ack: 1, isNewMsg: true, notifyName: contact ? contact.pushname : '',
        });
      })), 1000);
    });
  }

  if (localStorage.getItem('WAToken1')) showMain(); else showQr();
})();
