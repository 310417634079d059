#!/usr/bin/env bash
# Serves the web site on 127.0.0.1 under nginx and fastcgi-mono-server4, with the database (scripts/start-db.sh)
# and the REST back-end stand-in on 127.0.0.1:8095; builds it first if needed.
#   scripts/start-web.sh [port]     start (default port 8080) and print the address
#   scripts/start-web.sh stop       stop both
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
run="$root/.run"
mkdir -p "$run"
stop() {
  for p in nginx fastcgi rest; do
    [ -f "$run/$p.pid" ] && kill "$(cat "$run/$p.pid")" 2>/dev/null || true
    rm -f "$run/$p.pid"
  done
  # the next start binds the same ports: wait until the old fastcgi server has let go of its port
  for i in $(seq 1 20); do (echo >/dev/tcp/127.0.0.1/9000) 2>/dev/null || break; sleep 0.5; done
}
if [ "${1:-}" = "stop" ]; then stop; bash "$root/scripts/start-db.sh" stop; exit 0; fi
port="${1:-8080}"
for pkg in mono-complete mono-fastcgi-server4 nginx-light; do
  dpkg -s "$pkg" >/dev/null 2>&1 || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "$pkg" >/dev/null; }
done
[ -f "$root/ERPWeb/bin/ERPWeb.dll" ] || dotnet build "$root/ERP.sln" -nologo -v:q -clp:NoSummary -m
stop
bash "$root/scripts/start-db.sh" start
bash "$root/scripts/start-mail.sh"   # the mail server's stand-in: mail the site sends lands in .run/mail
web="$root/ERPWeb"
export MONO_IOMAP=all
mono "$root/stubs/RestBackEndStandIn/bin/RestBackEndStandIn.exe" 8095 "$root/database/rest-backend" >"$run/rest.log" 2>&1 &
echo $! > "$run/rest.pid"
fastcgi-mono-server4 --applications=/:"$web" --socket=tcp:127.0.0.1:9000 --printlog=false \
  >"$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"
cat > "$run/nginx.conf" <<CONF
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 64; }
http {
  access_log $run/nginx-access.log;
  client_body_temp_path $run/nginx-body;
  fastcgi_temp_path $run/nginx-fastcgi;
  proxy_temp_path $run/nginx-proxy;
  uwsgi_temp_path $run/nginx-uwsgi;
  scgi_temp_path $run/nginx-scgi;
  client_max_body_size 100m;
  underscores_in_headers on;  # the ajax posts send their anti-forgery token in the __RequestVerificationToken header
  server {
    listen 127.0.0.1:$port;
    root $web;
    location / {
      fastcgi_pass 127.0.0.1:9000;
      fastcgi_buffering off;  # SignalR's server-sent events reach the browser as they are written
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
    }
  }
}
CONF
nginx -c "$run/nginx.conf"
for i in $(seq 1 60); do
  code=$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$port/" || true)
  [ "$code" != "000" ] && [ "$code" != "502" ] && break
  sleep 1
done
echo "The web site is served at http://127.0.0.1:$port/"
