#!/usr/bin/env bash
# Starts RabbitMQ (Debian's rabbitmq-server) when it is not running, and the stand-in server
# (stubs/server) in the background when its port does not answer yet, and waits until it does. Its
# output goes to stubs/server/state/server.log.
set -euo pipefail
if ! rabbitmqctl -q status >/dev/null 2>&1; then
  rabbitmq-server -detached
  for _ in $(seq 30); do
    rabbitmqctl -q await_startup >/dev/null 2>&1 && break
    sleep 1
  done
fi
cd "$(dirname "$0")/../stubs/server"
port=$(node -p "require('./settings.json').port")
if ! (exec 3<>/dev/tcp/127.0.0.1/"$port") 2>/dev/null; then
  mkdir -p state
  nohup node server.js >state/server.log 2>&1 &
  for _ in $(seq 50); do
    (exec 3<>/dev/tcp/127.0.0.1/"$port") 2>/dev/null && exit 0
    sleep 0.2
  done
  echo "stand-in server did not start, see stubs/server/state/server.log" >&2
  exit 1
fi
