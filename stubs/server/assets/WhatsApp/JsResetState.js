() => {
  if (window.Store.AppState.state === 'UNPAIRED') throw new Error('The account is logged out');
  window.Store.AppState.state = 'CONNECTED';
  return true;
}
