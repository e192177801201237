(number) => {
  const code = window.WWebJS.callingCode(number);
  if (!code) throw new Error(`No country calling code in ${number}`);
  const rest = String(number).split('@')[0].replace(/\D/g, '').slice(code.length);
  return `+${code} ` + [rest.slice(0, 3), rest.slice(3, 7), rest.slice(7)].filter((p) => p).join('-');
}
