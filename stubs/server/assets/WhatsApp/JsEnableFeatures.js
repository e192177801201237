(features) => window.WWebJS.setFeatures(features, true)
