#!/usr/bin/env bash
# Starts the mobile service stand-in (stubs/MobileService) in the background, then the mobile app in its example
# host (examples/MobileHost) in the foreground. Usage: scripts/start-mobile.sh [silver|braleren|lorrobex|elvaro] [host options]
# Host options: --device ID, --gps LAT,LONG, --version V, --db PATH, --url URL. Standard input drives the host
# ("set NAME TEXT", "click NAME", "text NAME", "accept on|off", "page", "quit").
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
cd "$root"
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1 DOTNET_hostBuilder__reloadConfigOnChange=false   # the machine caps inotify instances
run=${HRMS_RUN_DIR:-/tmp/hrms-run}; mkdir -p "$run"
port=${HRMS_MOBILE_PORT:-5080}
export HRMS_MOBILE_URL=${HRMS_MOBILE_URL:-http://127.0.0.1:$port/HRMSMobileService.svc}

if [ "${HRMS_NO_BUILD:-0}" = 0 ]; then   # incremental: quick when nothing changed
  for p in stubs/MobileService/MobileService.csproj examples/MobileHost/MobileHost.csproj; do
    dotnet build "$p" -nologo -v q -clp:ErrorsOnly
  done
fi

if ! (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null; then
  # no subshell and no inherited output: nothing is left holding this script's standard output
  HRMS_MOBILE_PORT=$port nohup dotnet run --no-build --project stubs/MobileService >"$run/mobileservice.log" 2>&1 </dev/null &
  for _ in $(seq 60); do (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 1; done
  (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null || { echo "mobile service stand-in did not start, see $run/mobileservice.log" >&2; exit 1; }
fi

edition=silver
if [ $# -gt 0 ] && [ "${1#--}" = "$1" ]; then edition=$1; shift; fi
exec dotnet run --no-build --project examples/MobileHost -- "$edition" --url "$HRMS_MOBILE_URL" "$@"
