// Stand-in for the CRM server behind App.Cfg.BaseUrl (the Api and ApiHelper calls): script assets,
// lists and their members, plugin settings, contact and product saves, the QR code per account,
// the subscription check of an unpaid trial account, campaign reports, uploads, the file/ and
// upload/ downloads, and the chatbot engine's sign-in under bot/. The state starts as a copy of data/crm.json and is kept in state/crm.json.
'use strict';
const path = require('path');
const fs = require('fs');

let ctx, db;

function init(c) {
  ctx = c;
  fs.mkdirSync(path.join(ctx.state, 'upload'), { recursive: true });
  const file = path.join(ctx.state, 'crm.json');
  db = JSON.parse(fs.readFileSync(fs.existsSync(file) ? file : path.join(ctx.data, 'crm.json'), 'utf8'));
}

function save() {
  fs.writeFileSync(path.join(ctx.state, 'crm.json'), JSON.stringify(db, null, 2));
}

const nextId = (rows) => rows.reduce((max, r) => Math.max(max, r.Id || 0), 0) + 1;
const ok = (Data, CustomData) => ({ IsError: false, ErrMsg: '', Data, CustomData });
const error = (ErrMsg) => ({ IsError: true, ErrMsg });

// Search, IsActive, Skip and Take of a list request applied to rows; text is what Search matches.
function page(rows, q, text) {
  const search = (q.Search || '').toLowerCase();
  return rows
    .filter((r) => !q.IsActive || r.Active !== false)
    .filter((r) => !search || text(r).toLowerCase().includes(search))
    .slice(q.Skip || 0, (q.Skip || 0) + (q.Take || 1000));
}

function assets(q) {
  const dir = path.join(ctx.assets, path.basename(q.Group || ''));
  const files = fs.existsSync(dir) ? fs.readdirSync(dir).filter((f) => f.endsWith('.js')).sort() : [];
  const rows = files.map((f, i) => ({
    Id: i + 1, Kd: path.basename(f, '.js'), Isi: fs.readFileSync(path.join(dir, f), 'utf8'),
  }));
  return ok(page(rows, q, (r) => r.Kd));
}

function savePluginSetting(q) {
  const entity = q.Entity;
  let row = db.pluginsettings.find((p) => p.Kd === entity.Kd);
  if (!row) {
    row = { Id: nextId(db.pluginsettings), Active: true };
    db.pluginsettings.push(row);
  }
  Object.assign(row, { Kd: entity.Kd, Plugin: entity.Plugin, Isi: entity.Isi });
  save();
  return ok(row);
}

// Each lead is a member of its list: inserted, or updated when the list has its ExtId already.
function saveContacts(q) {
  let Insert = 0, Update = 0, last = null;
  for (const { Entity: lead } of q.Requests) {
    const list = db.lists.find((l) => String(l.Id) === String(lead.ListId));
    if (!list) return error(`List ${lead.ListId} is not found.`);
    if (!lead.ExtId) return error('ExtId is required.');
    const members = (db.links[list.Id] = db.links[list.Id] || []);
    let link = members.find((m) => m.IdExt === lead.ExtId);
    if (link) Update++;
    else {
      link = { Id: nextId(Object.values(db.links).flat()), ChId: 1, IdExt: lead.ExtId };
      members.push(link);
      Insert++;
    }
    Object.assign(link, { Name: lead.Name, Phone: lead.Phone, Tool: lead.Tool, Category: lead.Category,
      Email: lead.Email, Address: lead.Address, Url: lead.Url, Active: q.IsActive });
    last = Object.assign({}, lead, { Id: link.Id });
  }
  save();
  return ok(last, { Insert, Update });
}

function saveProduct(q) {
  if (!q.Entity.ProductName) return error('ProductName is required.');
  const product = Object.assign({}, q.Entity, { Id: nextId(db.products) });
  db.products.push(product);
  save();
  return ok(product, { Insert: 1, Update: 0 });
}

function subscription(q) {
  const sub = db.subscription;
  if (q.Count > sub.maxExport) {
    return error(`you have reached the limit. Your level is ${sub.level}, the maximum export is ${sub.maxExport} data`);
  }
  return ok({ Level: sub.level, MaxExport: sub.maxExport });
}

function upload(q) {
  const name = `${Date.now()}-${path.basename(q.Filename || 'file')}`;
  fs.writeFileSync(path.join(ctx.state, 'upload', name), Buffer.from(q.Base64 || '', 'base64'));
  return { IsError: false, ErrMsg: '', Filename: name, Mimetype: q.Mimetype };
}

const routes = {
  'Services/Obsalin/Asset/List': assets,
  'Services/Obsalin/List/List': (q) => ok(page(db.lists, q, (r) => r.Nm).map(({ Id, Nm }) => ({ Id, Nm }))),
  'Services/Obsalin/ListLink/List': (q) => ok(db.links[q.ListId] || []),
  'Services/Obsalin/Pluginsetting/List': (q) => ok(page(db.pluginsettings, q, (r) => r.Kd)),
  'Services/Obsalin/Pluginsetting/Save': savePluginSetting,
  'Services/Obsalin/Subscription/Check': subscription,
  'Services/Obsalin/Contact/Save': saveContacts,
  'Services/Obsalin/Products/Save': saveProduct,
  'Services/Obsalin/Account/GetQrCode': (q) => {
    db.qrcodes[q.AccountId] = q.QrCode;
    save();
    return ok({ AccountId: q.AccountId });
  },
  'Services/Obsalin/Campaign/Report': (q) => {
    db.reports.push(Object.assign({ Time: new Date().toISOString() }, q));
    save();
    return ok(null);
  },
  'Inbox/UploadFile/ConvertBase64ToFile': upload,
  // Chatbot.BotInit: the bot's user name and password must be the engine's.
  'bot/init': (q) => (q.Username === db.bot.Username && q.Password === db.bot.Password
    ? { IsError: false, ErrMsg: '', Output: `${q.Name} (${q.Engine}) is ready on ${q.BotChannel}.` }
    : error(`Bot ${q.Name} : wrong user name or password.`)),
};

// The types of the files the stand-in serves; others go as octet-stream.
const types = { '.jpg': 'image/jpeg', '.png': 'image/png', '.pdf': 'application/pdf', '.mp3': 'audio/mpeg', '.mp4': 'video/mp4' };

function sendFile(res, file) {
  if (!fs.existsSync(file) || !fs.statSync(file).isFile()) {
    res.writeHead(404);
    return res.end();
  }
  res.writeHead(200, { 'Content-Type': types[path.extname(file).toLowerCase()] || 'application/octet-stream' });
  fs.createReadStream(file).pipe(res);
}

function handle(method, pathname, body, res) {
  const name = pathname.replace(/^\/+/, '');
  if (method === 'GET' && name.startsWith('upload/')) return sendFile(res, path.join(ctx.state, 'upload', path.basename(name)));
  if (method === 'GET' && name.startsWith('file/')) return sendFile(res, path.join(ctx.data, 'file', path.basename(name)));
  const route = routes[name];
  if (method !== 'POST' || !route) {
    res.writeHead(404, { 'Content-Type': 'text/plain' });
    return res.end(`Not found: ${method} ${pathname}`);
  }
  const answer = route(JSON.parse(body.toString('utf8') || '{}'));
  res.writeHead(200, { 'Content-Type': 'application/json' });
  res.end(JSON.stringify(answer));
}

module.exports = { init, handle };
