#!/usr/bin/env bash
# Starts RabbitMQ when it is not running and the stand-in server, builds the program and shows
# its window on the current DISPLAY, or in a virtual X display when there is none.
set -euo pipefail
cd "$(dirname "$0")/.."
if ! rabbitmqctl -q status >/dev/null 2>&1; then
  rabbitmq-server -detached
  for _ in $(seq 30); do
    rabbitmqctl -q await_startup >/dev/null 2>&1 && break
    sleep 1
  done
fi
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
