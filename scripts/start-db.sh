#!/usr/bin/env bash
# Starts the database: Debian's PostgreSQL 15 (a cluster of its own in .run/pg, on 127.0.0.1:5432, role erp/erp),
# each database made from database/<name>.sql where it is missing, and the SQL Server stand-in
# (stubs/SqlServerStandIn) on 127.0.0.1:1433 in front of it.
#   scripts/start-db.sh start     start both (installs PostgreSQL and builds the stand-in if needed)
#   scripts/start-db.sh stop      stop both
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
run="$root/.run"
pgbin=/usr/lib/postgresql/15/bin
standin="$root/stubs/SqlServerStandIn/bin/SqlServerStandIn.exe"
export PGPASSWORD=erp
as_pg() { runuser -u postgres -- "$@"; }
sql() { "$pgbin/psql" -h 127.0.0.1 -p 5432 -v ON_ERROR_STOP=1 -q -tA "$@"; }

# PostgreSQL refuses to run as root, so the cluster belongs to the postgres user; where that user can't reach
# .run (a checkout under a closed folder), the cluster goes under /var/tmp instead.
data="$run/pg"
mkdir -p "$data"
chown postgres: "$data" 2>/dev/null && chmod 700 "$data" || true
if ! as_pg test -w "$data" 2>/dev/null; then
  data="/var/tmp/erp-pg-$(printf %s "$root" | md5sum | cut -c1-12)"
  mkdir -p "$data" && chown postgres: "$data" && chmod 700 "$data"
fi

stop() {
  if [ -f "$run/sqlserver-standin.pid" ]; then
    kill "$(cat "$run/sqlserver-standin.pid")" 2>/dev/null || true
    rm -f "$run/sqlserver-standin.pid"
  fi
  if [ -f "$data/postmaster.pid" ]; then as_pg "$pgbin/pg_ctl" -D "$data" -m fast -w stop >/dev/null || true; fi
}
if [ "${1:-start}" = "stop" ]; then stop; exit 0; fi

[ -x "$pgbin/postgres" ] || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null; }
command -v mono >/dev/null || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete >/dev/null; }
[ -f "$standin" ] || dotnet build "$root/stubs/SqlServerStandIn/SqlServerStandIn.csproj" -nologo -v:q -clp:NoSummary

if [ ! -f "$data/PG_VERSION" ]; then
  as_pg "$pgbin/initdb" -D "$data" -U postgres -E UTF8 --locale=C.UTF-8 --auth=trust >/dev/null
fi
if ! as_pg "$pgbin/pg_ctl" -D "$data" status >/dev/null 2>&1; then
  as_pg "$pgbin/pg_ctl" -D "$data" -l "$data/server.log" -w -o "-h 127.0.0.1 -p 5432 -k '' -c max_connections=300" start >/dev/null
fi
[ "$(sql -U postgres -d postgres -c "SELECT count(*) FROM pg_roles WHERE rolname = 'erp'")" = 1 ] ||
  sql -U postgres -d postgres -c "CREATE ROLE erp LOGIN SUPERUSER PASSWORD 'erp'"

# The databases, one a file; a file that fails leaves no database behind.
for file in "$root"/database/*.sql; do
  [ -f "$file" ] || continue
  name="$(basename "$file" .sql)"
  [ "$(sql -U erp -d postgres -c "SELECT count(*) FROM pg_database WHERE datname = '$name'")" = 1 ] && continue
  sql -U erp -d postgres -c "CREATE DATABASE \"$name\""
  sql -U erp -d "$name" -f "$file" >/dev/null || { sql -U erp -d postgres -c "DROP DATABASE \"$name\""; echo "database/$name.sql failed" >&2; exit 1; }
done

# The SQL Server stand-in.
if ! { [ -f "$run/sqlserver-standin.pid" ] && kill -0 "$(cat "$run/sqlserver-standin.pid")" 2>/dev/null; }; then
  nohup mono "$standin" >"$run/sqlserver-standin.log" 2>&1 &
  echo $! > "$run/sqlserver-standin.pid"
fi
for i in $(seq 1 30); do
  (exec 3<>/dev/tcp/127.0.0.1/1433) 2>/dev/null && { echo "PostgreSQL on 127.0.0.1:5432, SQL Server stand-in on 127.0.0.1:1433"; exit 0; }
  sleep 1
done
echo "the SQL Server stand-in did not start; see .run/sqlserver-standin.log" >&2
exit 1
