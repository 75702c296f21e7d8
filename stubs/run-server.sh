#!/usr/bin/env bash
# Starts the stub trading server (stands in for the trading back end): installs and starts MariaDB
# when needed, (re)loads stubs/schema.sql into database `torvavan`, builds stubs/TradeServer and runs it.
#   bash stubs/run-server.sh               in the foreground (Ctrl+C stops it)
#   bash stubs/run-server.sh --background  in the background; returns once its ports answer
#   bash stubs/run-server.sh --stop        stops the one started with --background
set -euo pipefail
cd "$(dirname "$0")/.."
OUT=stubs/TradeServer/bin/Release/net48
PIDFILE=stubs/TradeServer/bin/server.pid
LOG=stubs/TradeServer/bin/server.log

if [ "${1:-}" = "--stop" ]; then
  if [ -f "$PIDFILE" ]; then kill "$(cat "$PIDFILE")" 2>/dev/null || true; rm -f "$PIDFILE"; fi
  exit 0
fi

missing=()
command -v mariadbd >/dev/null 2>&1 || command -v mysqld >/dev/null 2>&1 || missing+=(mariadb-server)
command -v mono >/dev/null 2>&1 || missing+=(mono-complete)
if [ ${#missing[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}"
fi

if ! mysqladmin ping --silent >/dev/null 2>&1; then
  service mariadb start >/dev/null 2>&1 || {
    mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
    (mysqld_safe --user=mysql >/dev/null 2>&1 &)
  }
  for _ in $(seq 60); do mysqladmin ping --silent >/dev/null 2>&1 && break; sleep 1; done
  mysqladmin ping --silent >/dev/null 2>&1 || { echo "MariaDB did not start" >&2; exit 1; }
fi

mysql -uroot <<'SQL'
CREATE DATABASE IF NOT EXISTS torvavan CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'torvavan'@'127.0.0.1' IDENTIFIED BY 'torvavan';
CREATE USER IF NOT EXISTS 'torvavan'@'localhost' IDENTIFIED BY 'torvavan';
GRANT ALL ON torvavan.* TO 'torvavan'@'127.0.0.1';
GRANT ALL ON torvavan.* TO 'torvavan'@'localhost';
SQL
mysql -h127.0.0.1 -utorvavan -ptorvavan torvavan < stubs/schema.sql

dotnet build stubs/TradeServer/TradeServer.csproj -c Release -nologo -v q

if [ "${1:-}" != "--background" ]; then
  exec mono "$OUT/TradeServer.exe"
fi

answers() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
if [ -f "$PIDFILE" ] && kill -0 "$(cat "$PIDFILE")" 2>/dev/null; then
  kill "$(cat "$PIDFILE")"; sleep 1
fi
rm -f "$PIDFILE"
if answers 8731 || answers 8732 || answers 8733; then
  echo "a stub server already answers on 127.0.0.1:8731-8733; using it"; exit 0
fi
nohup mono "$OUT/TradeServer.exe" >"$LOG" 2>&1 &
echo $! >"$PIDFILE"
for _ in $(seq 60); do
  if answers 8731 && answers 8732 && answers 8733; then echo "stub server running (pid $(cat "$PIDFILE"), log $LOG)"; exit 0; fi
  kill -0 "$(cat "$PIDFILE")" 2>/dev/null || break
  sleep 1
done
echo "stub server did not start:" >&2; cat "$LOG" >&2; exit 1
