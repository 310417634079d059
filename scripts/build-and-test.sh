#!/usr/bin/env bash
# Builds the whole solution and runs the tests under Mono; ends with a line "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build ERP.sln -nologo -v:q -clp:NoSummary -m || { echo "0 passed, 1 failed"; exit 1; }
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
mkdir -p .run
mono "$runner" tests/ERP.Tests/bin/ERP.Tests.dll -xml .run/tests.xml -noshadow
rc=$?
total=$(grep -o 'total="[0-9]*"' .run/tests.xml | head -1 | grep -o '[0-9]*')
failed=$(grep -o 'failed="[0-9]*"' .run/tests.xml | head -1 | grep -o '[0-9]*')
errors=$(grep -o 'errors="[0-9]*"' .run/tests.xml | head -1 | grep -o '[0-9]*')
skipped=$(grep -o 'skipped="[0-9]*"' .run/tests.xml | head -1 | grep -o '[0-9]*')
failed=$(( ${failed:-0} + ${errors:-0} ))
echo "$(( ${total:-0} - failed - ${skipped:-0} )) passed, $failed failed"
[ "$rc" -eq 0 ] && [ "$failed" -eq 0 ]
