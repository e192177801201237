// Stand-in for WhatsApp Web under /wa/ (the browser stand-in answers https://web.whatsapp.com/
// from here): the page (wa/index.html, wa/app.js), the account it holds (seeded from
// data/wa.json; WA_PLATFORM, when set, replaces the seed's platform), and the phone's part:
// POST /wa/scan links the account whose QR code is shown, POST /wa/incoming {from, body, type}
// delivers a message from a contact, which the page fetches (in a group: from is the group,
// author the sender; a file: mimetype, base64 data, filename).
'use strict';
const path = require('path');
const fs = require('fs');
const crypto = require('crypto');

let ctx;
const qrs = new Map(); // ref -> { linked, session }
let shown = null; // ref of the QR code shown last and not scanned yet
let incoming = [];

function init(c) {
  ctx = c;
}

const random = (n) => crypto.randomBytes(n).toString('base64');

function json(res, status, answer) {
  res.writeHead(status, { 'Content-Type': 'application/json' });
  res.end(JSON.stringify(answer));
}

const types = { '.html': 'text/html; charset=utf-8', '.js': 'text/javascript; charset=utf-8' };

function handle(method, pathname, body, res) {
  const name = pathname.replace(/^\/wa\/?/, '');
  if (method === 'GET' && (name === '' || name === 'app.js')) {
    const file = path.join(__dirname, 'wa', name || 'index.html');
    res.writeHead(200, { 'Content-Type': types[path.extname(file)] });
    return res.end(fs.readFileSync(file));
  }
  if (method === 'GET' && name === 'account') {
    const account = JSON.parse(fs.readFileSync(path.join(ctx.data, 'wa.json'), 'utf8'));
    if (process.env.WA_PLATFORM) account.me.platform = process.env.WA_PLATFORM;
    return json(res, 200, account);
  }
  if (method === 'GET' && name === 'qr') {
    const ref = crypto.randomBytes(16).toString('hex');
    qrs.set(ref, { linked: false });
    shown = ref;
    return json(res, 200, { ref });
  }
  if (method === 'GET' && name.startsWith('qr/')) {
    return json(res, 200, qrs.get(name.slice(3)) || { linked: false });
  }
  if (method === 'POST' && name === 'scan') {
    if (!shown) return json(res, 409, { error: 'No QR code is waiting to be scanned.' });
    const session = {
      WABrowserId: random(16), WASecretBundle: random(32), WAToken1: random(32), WAToken2: random(48),
    };
    qrs.set(shown, { linked: true, session });
    const ref = shown;
    shown = null;
    return json(res, 200, { ref, linked: true });
  }
  if (method === 'POST' && name === 'incoming') {
    const message = JSON.parse(body.toString('utf8') || '{}');
    if (!message.from) return json(res, 400, { error: 'from is required.' });
    const { from, type = 'chat', author, mimetype, data, filename } = message;
    incoming.push({ from, body: message.body || '', type, author, mimetype, data, filename });
    return json(res, 200, { queued: incoming.length });
  }
  if (method === 'GET' && name === 'incoming') {
    const answer = incoming;
    incoming = [];
    return json(res, 200, answer);
  }
  json(res, 404, { error: `Not found: ${method} ${pathname}` });
}

module.exports = { init, handle };
