#!/usr/bin/env bash
# Starts the database side of the portal: the Debian PostgreSQL 15 cluster, the database `hrms`
# (role hrms, password hrms) with stubs/SqlServer/sqlserver_compat.sql and 001_HRMS/db/*.sql loaded,
# and the SQL Server stand-in (stubs/SqlServer) on 127.0.0.1:${HRMS_SQL_PORT:-1433}.
# The database's name is the one HRMS_PG names. Usage: scripts/start-db.sh [--fresh]   (--fresh drops and recreates the database). Run as root.
set -euo pipefail
cd "$(dirname "$0")/.."
ROOT=$PWD
PORT=${HRMS_SQL_PORT:-1433}
export HRMS_PG=${HRMS_PG:-"Host=127.0.0.1;Port=5432;Database=hrms;Username=hrms;Password=hrms"}
DB=$(sed -nE 's/.*Database=([^;]*).*/\1/p' <<<"$HRMS_PG")
RUN=${HRMS_RUN_DIR:-/tmp/hrms-run}
mkdir -p "$RUN"
FRESH=0; [ "${1:-}" = "--fresh" ] && FRESH=1

asroot_pg() { runuser -u postgres -- "$@"; }
psql_su() { PGOPTIONS="-c client_min_messages=warning" asroot_pg psql -X -q -v ON_ERROR_STOP=1 -d postgres "$@"; }
psql_hrms() { PGOPTIONS="-c client_min_messages=warning" PGPASSWORD=hrms psql -X -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U hrms -d "$DB" "$@"; }
stop_standin() {
  if [ -f "$RUN/sqlserver.pid" ] && kill -0 "$(cat "$RUN/sqlserver.pid")" 2>/dev/null; then
    kill "$(cat "$RUN/sqlserver.pid")"; sleep 1
  fi
  rm -f "$RUN/sqlserver.pid"
}

# 1. PostgreSQL
pg_ctlcluster 15 main status >/dev/null 2>&1 || pg_ctlcluster 15 main start
for _ in $(seq 1 30); do asroot_pg pg_isready -q && break; sleep 1; done

# 2. role and database
if [ $FRESH = 1 ]; then
  stop_standin
  psql_su -c "DROP DATABASE IF EXISTS \"$DB\" WITH (FORCE)"
fi
psql_su -tAc "SELECT 1 FROM pg_roles WHERE rolname='hrms'" | grep -q 1 ||
  psql_su -c "CREATE ROLE hrms LOGIN PASSWORD 'hrms'"
CREATED=0
if ! psql_su -tAc "SELECT 1 FROM pg_database WHERE datname='$DB'" | grep -q 1; then
  psql_su -c "CREATE DATABASE \"$DB\" OWNER hrms ENCODING 'UTF8' TEMPLATE template0" \
          -c "ALTER DATABASE \"$DB\" SET datestyle = 'ISO, DMY'"
  CREATED=1
fi

# 3. the stand-in's SQL file, then the project's schema, procedures and seed, in name order
FILES=(stubs/SqlServer/sqlserver_compat.sql)
for f in 001_HRMS/db/*.sql; do [ -e "$f" ] && FILES+=("$f"); done
SUM=$(cat "${FILES[@]}" | sha256sum | cut -c1-16)
if [ $CREATED = 1 ]; then
  for f in "${FILES[@]}"; do
    echo "loading $f"
    psql_hrms -f "$f" >/dev/null || { echo "loading $f failed"; psql_su -c "DROP DATABASE \"$DB\" WITH (FORCE)"; exit 1; }
  done
  psql_su -c "COMMENT ON DATABASE \"$DB\" IS 'loaded $SUM'"
elif [ "$(psql_su -tAc "SELECT shobj_description(oid,'pg_database') FROM pg_database WHERE datname='$DB'")" != "loaded $SUM" ]; then
  echo "note: database $DB exists but its SQL files changed since they were loaded; run $0 --fresh to reload"
fi

# 4. the SQL Server stand-in
DLL=stubs/SqlServer/bin/Release/net10.0/SqlServer.dll
if [ ! -f $DLL ] || [ -n "$(find stubs/SqlServer -name '*.cs*' -newer $DLL -not -path '*/obj/*' -not -path '*/bin/*')" ]; then
  stop_standin
  dotnet build stubs/SqlServer/SqlServer.csproj -c Release -nologo -v q >"$RUN/sqlserver-build.log" 2>&1 ||
    { cat "$RUN/sqlserver-build.log"; exit 1; }
fi
if [ -f "$RUN/sqlserver.pid" ] && kill -0 "$(cat "$RUN/sqlserver.pid")" 2>/dev/null; then
  echo "SQL Server stand-in already running (pid $(cat "$RUN/sqlserver.pid"))"
else
  HRMS_SQL_PORT=$PORT setsid nohup dotnet "$ROOT/$DLL" >>"$RUN/sqlserver.log" 2>&1 </dev/null &
  echo $! >"$RUN/sqlserver.pid"
fi
for _ in $(seq 1 60); do (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null && break; sleep 0.5; done
(exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null || { echo "stand-in did not start; see $RUN/sqlserver.log"; tail -20 "$RUN/sqlserver.log"; exit 1; }
echo "SQL Server stand-in listening on 127.0.0.1,$PORT (PostgreSQL: $HRMS_PG; log $RUN/sqlserver.log)"
echo "dbConnection: Data Source=127.0.0.1,$PORT;Initial Catalog=hrms;User ID=sa;Password=hrms"
