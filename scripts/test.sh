#!/usr/bin/env bash
# Builds everything, starts PostgreSQL, the SQL Server and mobile service stand-ins and the portal's host,
# then runs every test project under tests/. Closes with one "N passed, N failed" line.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
cd "$root"
export MONO_IOMAP=all DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1 DOTNET_hostBuilder__reloadConfigOnChange=false   # the machine caps inotify instances
run=${HRMS_RUN_DIR:-/tmp/hrms-run}; mkdir -p "$run"

for p in 001_HRMS/src/HRMS.Web.csproj stubs/MobileService/MobileService.csproj \
         001_HRMS/mobile/HRMS.Mobile.csproj examples/MobileHost/MobileHost.csproj; do
  echo "== build $p"; dotnet build "$p" -nologo -v q -clp:ErrorsOnly
done

bash scripts/start-db.sh --fresh
bash scripts/start-portal.sh
port=${HRMS_MOBILE_PORT:-5080}
# a fresh mobile service stand-in: it keeps what is posted in memory
[ -f "$run/mobileservice.pid" ] && kill "$(cat "$run/mobileservice.pid")" 2>/dev/null && sleep 1
HRMS_MOBILE_PORT=$port nohup dotnet stubs/MobileService/bin/Debug/net10.0/MobileService.dll >"$run/mobileservice.log" 2>&1 </dev/null &
echo $! >"$run/mobileservice.pid"
trap 'kill "$(cat "$run/mobileservice.pid")" 2>/dev/null; bash scripts/start-portal.sh --stop >/dev/null' EXIT
for _ in $(seq 60); do (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 1; done

passed=0; failed=0; status=0
for t in tests/*/; do
  [ -n "$(ls "$t"*.csproj 2>/dev/null)" ] || continue
  echo "== test $t"
  out=$(dotnet test "$t" -nologo 2>&1) || status=1
  echo "$out" | tail -n 30
  echo "$out" | grep -E '^ +Failed [A-Za-z]' || true   # every failed test, by name
  line=$(echo "$out" | grep -E 'Passed!|Failed!' | tail -n 1 || true)
  p=$(echo "$line" | sed -nE 's/.*Passed: *([0-9]+).*/\1/p'); f=$(echo "$line" | sed -nE 's/.*Failed: *([0-9]+),.*/\1/p')
  passed=$((passed + ${p:-0})); failed=$((failed + ${f:-0}))
  [ -n "$line" ] || { echo "no test result from $t"; status=1; }
done
echo "tests: $passed passed, $failed failed"
exit $status
