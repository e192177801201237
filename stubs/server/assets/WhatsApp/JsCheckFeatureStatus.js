(feature) => {
  const features = window.Store.Conn.features;
  if (!(feature in features)) throw new Error(`Unknown feature: ${feature}`);
  return String(features[feature]);
}
