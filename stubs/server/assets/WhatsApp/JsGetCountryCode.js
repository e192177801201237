(number) => {
  const digits = String(number).split('@')[0].replace(/\D/g, '');
  return [3, 2, 1].map((n) => digits.slice(0, n)).find((code) => window.WWebJS.callingCodes.includes(code)) || '';
}
