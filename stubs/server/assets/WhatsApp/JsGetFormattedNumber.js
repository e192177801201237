(number) => {
  const digits = String(number).split('@')[0].replace(/\D/g, '');
  const code = [3, 2, 1].map((n) => digits.slice(0, n)).find((c) => window.WWebJS.callingCodes.includes(c));
  if (!code) throw new Error(`No country calling code in ${number}`);
  const rest = digits.slice(code.length);
  return `+${code} ` + [rest.slice(0, 3), rest.slice(3, 7), rest.slice(7)].filter((p) => p).join('-');
}
