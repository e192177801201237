() => window.Debug.VERSION
