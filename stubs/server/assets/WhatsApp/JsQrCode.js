() => {
  const canvas = document.querySelector("canvas[aria-label='Scan me!']");
  return canvas ? canvas.toDataURL('image/png') : null;
}
