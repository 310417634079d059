#!/usr/bin/env bash
# Starts the mail server's stand-in where it isn't running (scripts/start-web.sh and scripts/notification-service.sh
# call it); it is left running.
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
run="$root/.run"
# The mail server's stand-in (stubs/SmtpStandIn) on 127.0.0.1:25, the seeded MailHost and MailPort: each mail
# sent is written to .run/mail/*.eml. Left running on stop (the site sends through it too).
pid="$run/smtp-standin.pid"
[ -f "$pid" ] && kill -0 "$(cat "$pid")" 2>/dev/null && exit 0
mkdir -p "$run/smtp" "$run/mail"
if [ ! -f "$run/smtp/cert.pem" ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=127.0.0.1" -addext "subjectAltName=DNS:127.0.0.1,IP:127.0.0.1" \
    -keyout "$run/smtp/key.pem" -out "$run/smtp/cert.pem" 2>/dev/null
fi
# The senders use STARTTLS and Mono checks the server's certificate against the user's trust store. Where the store
# holds another checkout's certificate of the same name, one run adds this one and then removes the other under the
# same file name, leaving none: the second run adds it back.
cert-sync --user "$run/smtp/cert.pem" >/dev/null
cert-sync --user "$run/smtp/cert.pem" >/dev/null
nohup python3 "$root/stubs/SmtpStandIn/smtp_standin.py" 25 "$run/mail" "$run/smtp/cert.pem" "$run/smtp/key.pem" >"$run/smtp-standin.log" 2>&1 &
echo $! >"$pid"
