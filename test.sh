#!/usr/bin/env bash
# Builds everything, starts WelvaNex on a new database in var/test, runs the tests under Mono (the
# player test drives headless Chromium through tests/player.js), then stops what it started.
# Exits non-zero when the build or a test fails.
set -uo pipefail
cd "$(dirname "$0")"
./build.sh || exit 1
(cd tests && npm install --no-audit --no-fund --loglevel=error) || exit 1
export WELVANEX_DATA=var/test
./stop.sh
rm -rf var/test
./start.sh || { ./stop.sh; exit 1; }
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
mono "$packages/nunit.consolerunner/3.16.3/tools/nunit3-console.exe" tests/bin/Debug/WelvaNex.Tests.dll \
  --work=var/test --noresult | tee var/test/tests.log
status=${PIPESTATUS[0]}
./stop.sh
sed -n 's/^ *Test Count: [0-9]*, Passed: \([0-9]*\), Failed: \([0-9]*\).*/\1 passed, \2 failed/p' var/test/tests.log
exit "$status"
