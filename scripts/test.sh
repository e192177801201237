#!/usr/bin/env bash
# Starts the stand-in server, builds the program and its tests and runs the tests under Mono in a
# virtual X display.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/server.sh
dotnet build tests/Obsalin.Tests -c Release -nologo -v q
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
cd tests/Obsalin.Tests/bin/Release/net48
rc=0
# The browser stand-in answers WhatsApp Web from the stand-in server.
export WEBVIEW2_SITE_MAP=web.whatsapp.com=http://127.0.0.1:5080/wa/
MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x800x24" \
  mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" Obsalin.Tests.dll \
  -noshadow -parallel none -xml results.xml || rc=$?
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse("results.xml").getroot().find("assembly")
print(f"xunit: {a.get('passed')} passed, {int(a.get('failed')) + int(a.get('errors', 0))} failed, {a.get('skipped')} skipped")
PY
exit $rc
