#!/usr/bin/env bash
# Runs the notification service (NotificationService, a ServiceBase program) under mono-service;
# builds it first if needed. mono-service makes the -d folder (.run/notification-service) the service's
# base folder: its job loops write their passes to Info/ and their errors to Error/ there (one file a
# day), and the application log to Logs/.
#   scripts/notification-service.sh start   start it (lock file .run/notification-service.lock, folder .run/notification-service)
#   scripts/notification-service.sh stop    stop it (the service's OnStop runs)
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
run="$root/.run"
bin="$root/NotificationService/bin/Debug"
lock="$run/notification-service.lock"
dir="$run/notification-service"

stop() {
  [ -f "$lock" ] || return 0
  pid="$(cat "$lock")"
  kill "$pid" 2>/dev/null || true
  for _ in $(seq 1 40); do
    kill -0 "$pid" 2>/dev/null || break
    sleep 0.25
  done
  rm -f "$lock"
}

start() {
  dpkg -s mono-complete >/dev/null 2>&1 || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete >/dev/null; }
  bash "$root/scripts/start-mail.sh"
  [ -f "$bin/NotificationService.exe" ] || dotnet build "$root/NotificationService/NotificationService.csproj" -nologo -v:q -clp:NoSummary
  stop
  # The loops write into these folders and do not create them.
  mkdir -p "$dir/Error" "$dir/Info" "$dir/Logs"
  # The service names its log files with Windows separators (\Error\...); MONO_IOMAP maps them.
  export MONO_IOMAP=all
  mono-service -l:"$lock" -d:"$dir" -m:NotificationThreads "$bin/NotificationService.exe"
  for _ in $(seq 1 20); do
    [ -s "$lock" ] && break
    sleep 0.25
  done
  echo "notification service started (pid $(cat "$lock" 2>/dev/null || echo '?')); logs in $dir/Info, $dir/Error, $dir/Logs"
}

case "${1:-}" in
  start) start ;;
  stop) stop; echo "notification service stopped" ;;
  *) echo "usage: $0 start|stop" >&2; exit 2 ;;
esac
