() => JSON.stringify({
  WABrowserId: localStorage.getItem('WABrowserId'),
  WASecretBundle: localStorage.getItem('WASecretBundle'),
  WAToken1: localStorage.getItem('WAToken1'),
  WAToken2: localStorage.getItem('WAToken2'),
})
