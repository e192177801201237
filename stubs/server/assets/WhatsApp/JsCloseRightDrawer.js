() => {
  window.Store.Cmd.drawer = null;
  return true;
}
