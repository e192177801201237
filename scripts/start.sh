#!/usr/bin/env bash
# Starts RabbitMQ and the stand-in server (scripts/server.sh), builds the program and shows
# its window on the current DISPLAY, or in a virtual X display when there is none.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/server.sh
dotnet build src -c Release -nologo -v q
cd src/bin/Release/net48
export MONO_IOMAP=all
# The browser stand-in answers WhatsApp Web from the stand-in server.
export WEBVIEW2_SITE_MAP=web.whatsapp.com=http://127.0.0.1:5080/wa/
if [ -n "${DISPLAY:-}" ]; then
  exec mono Obsalin.exe
else
  exec xvfb-run -a -s "-screen 0 1280x800x24" mono Obsalin.exe
fi
