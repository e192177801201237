// Stand-in for the two servers the program talks to, one Node.js program with no packages:
// the CRM server behind App.Cfg.BaseUrl (crm.js) and, under /wa/, WhatsApp Web (wa.js).
// Settings (port, seed data, state and assets folders) come from settings.json beside this file;
// folders are relative to it.
'use strict';
const http = require('http');
const path = require('path');
const fs = require('fs');
const crm = require('./crm');
const wa = require('./wa');

const settings = JSON.parse(fs.readFileSync(path.join(__dirname, 'settings.json'), 'utf8'));
const folder = (name) => path.resolve(__dirname, settings[name]);
const ctx = { data: folder('data'), state: folder('state'), assets: folder('assets') };
crm.init(ctx);
wa.init(ctx);

const server = http.createServer((req, res) => {
  const chunks = [];
  req.on('data', (c) => chunks.push(c));
  req.on('end', () => {
    const url = new URL(req.url, 'http://localhost');
    const body = Buffer.concat(chunks);
    Promise.resolve()
      .then(() => {
        const pathname = decodeURIComponent(url.pathname);
        (pathname.startsWith('/wa/') ? wa : crm).handle(req.method, pathname, body, res);
      })
      .catch((err) => {
        console.error(err);
        if (!res.headersSent) res.writeHead(500, { 'Content-Type': 'text/plain' });
        res.end(String(err && err.message || err));
      });
  });
});

server.listen(settings.port, '127.0.0.1', () => console.log(`stand-in server on port ${settings.port}`));
