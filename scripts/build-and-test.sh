#!/usr/bin/env bash
# Builds the whole solution, starts the site with its stand-ins (scripts/start-web.sh) and runs the tests under Mono; ends with a line "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build ERP.sln -nologo -v:q -clp:NoSummary -m || { echo "0 passed, 1 failed"; exit 1; }
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
mkdir -p .run
rm -f .run/tests-*.xml
rc=0
bash scripts/start-web.sh >/dev/null || rc=1   # the site with the database and REST back-end stand-ins
for dll in tests/*/bin/*.Tests.dll; do
  name=$(basename "$dll" .dll)
  # Mono now and then hangs a runner at its exit; a run that takes over fifteen minutes is tried once more.
  timeout 900 mono "$runner" "$dll" -xml ".run/tests-$name.xml" -noshadow
  r=$?
  [ "$r" -eq 124 ] && { timeout 900 mono "$runner" "$dll" -xml ".run/tests-$name.xml" -noshadow; r=$?; }
  [ "$r" -eq 0 ] || rc=1
done
total=0; failed=0; skipped=0
for x in .run/tests-*.xml; do
  n() { grep -o "$1=\"[0-9]*\"" "$x" | head -1 | grep -o '[0-9]*' || echo 0; }
  total=$(( total + $(n total) )); failed=$(( failed + $(n failed) + $(n errors) )); skipped=$(( skipped + $(n skipped) ))
done
echo "$(( total - failed - skipped )) passed, $failed failed"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ]
