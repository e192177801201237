(media) => new Promise((resolve, reject) => {
  const img = new Image();
  img.onload = () => {
    const canvas = document.createElement('canvas');
    canvas.width = img.naturalWidth;
    canvas.height = img.naturalHeight;
    canvas.getContext('2d').drawImage(img, 0, 0);
    const url = canvas.toDataURL('image/webp');
    resolve({ mimetype: 'image/webp', data: url.substring(url.indexOf(',') + 1), filename: media.filename });
  };
  img.onerror = () => reject(new Error(`The ${media.mimetype} image cannot be read`));
  img.src = `data:${media.mimetype};base64,${media.data}`;
})
