() => window.Store.AppState.state
