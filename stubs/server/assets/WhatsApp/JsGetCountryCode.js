(number) => window.WWebJS.callingCode(number) || ''
