() => {
  ['WABrowserId', 'WASecretBundle', 'WAToken1', 'WAToken2'].forEach((key) => localStorage.removeItem(key));
  window.Store.AppState.state = 'UNPAIRED';
  setTimeout(() => window.location.reload(), 500);
  return true;
}
