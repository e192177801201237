function () {
  const modules = window.__wa_modules || {};
  const findModule = (query) => Object.keys(modules).map((name) => modules[name])
    .filter((m) => (typeof query === 'function' ? query(m) : m[query] !== undefined));
  return { modules, findModule };
}
