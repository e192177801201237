(features) => window.WWebJS.setFeatures(features, false)
