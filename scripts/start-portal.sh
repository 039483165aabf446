#!/usr/bin/env bash
# Starts the portal: builds it if needed, installs the web root's npm packages, starts the database and the
# SQL Server stand-in (scripts/start-db.sh), then fastcgi-mono-server4 behind nginx on 127.0.0.1:${HRMS_WEB_PORT:-8080}.
# Usage: scripts/start-portal.sh [--stop]   (a second start stops the host it started before). Run as root.
set -euo pipefail
cd "$(dirname "$0")/.."
ROOT=$PWD
SRC=$ROOT/001_HRMS/src
PORT=${HRMS_WEB_PORT:-8080}
FCGI=${HRMS_FCGI_PORT:-9000}
RUN=${HRMS_RUN_DIR:-/tmp/hrms-run}
NGX=$RUN/nginx
mkdir -p "$NGX/tmp"

stop_host() {
  local pids=""
  for f in "$NGX/nginx.pid" "$RUN/fastcgi.pid" "$RUN/mail.pid"; do
    [ -f "$f" ] && kill -0 "$(cat "$f")" 2>/dev/null && pids="$pids $(cat "$f")"
  done
  if [ -n "$pids" ]; then
    kill $pids
    for _ in $(seq 1 20); do
      local alive=0; for p in $pids; do kill -0 "$p" 2>/dev/null && alive=1; done
      [ $alive = 0 ] && break; sleep 0.5
    done
  fi
  rm -f "$NGX/nginx.pid" "$RUN/fastcgi.pid" "$RUN/mail.pid"
}
if [ "${1:-}" = "--stop" ]; then stop_host; echo "portal stopped"; exit 0; fi

# 1. build the portal when its output is missing or older than a source file
DLL=$SRC/bin/HRMS.dll
if [ ! -f "$DLL" ] || [ -n "$(find "$SRC" "$ROOT/003_Theme/src" "$ROOT/stubs/ReportViewer" "$ROOT/stubs/AjaxControlToolkit" \
     "$ROOT/stubs/SpireXls" \( -name '*.cs' -o -name '*.csproj' \) -newer "$DLL" -not -path '*/obj/*' -not -path '*/bin/*' \
     -not -path '*/node_modules/*' | head -1)" ]; then
  echo "building the portal"
  dotnet build "$SRC/HRMS.Web.csproj" -nologo -v q -clp:ErrorsOnly\;NoSummary
fi

# 2. the scripts and styles the pages load from /node_modules
if [ ! -f "$SRC/node_modules/.package-lock.json" ] || [ "$SRC/package.json" -nt "$SRC/node_modules/.package-lock.json" ]; then
  (cd "$SRC" && npm install --no-audit --no-fund --omit=optional --loglevel=error)
fi

# 3. PostgreSQL and the SQL Server stand-in
bash scripts/start-db.sh

# 4. the FastCGI host and nginx (old instances started by this script are stopped first)
stop_host
export MONO_IOMAP=all
nohup fastcgi-mono-server4 --applications="/:$SRC" --socket="tcp:127.0.0.1:$FCGI" --printlog --loglevels=Standard \
  >"$RUN/fastcgi.log" 2>&1 &
echo $! >"$RUN/fastcgi.pid"
# the payslips' mail server (mail.quaretec.example:25, STARTTLS) resolves to this machine, where a mail sink keeps what
# it receives in the maildir $RUN/mail (scripts/mail-sink.py; its certificate, made once a machine, is added to the
# trust store of Mono's user)
grep -q ' mail.quaretec.example$' /etc/hosts || echo '127.0.0.1 mail.quaretec.example' >>/etc/hosts
CERT=${XDG_CONFIG_HOME:-$HOME/.config}/hrms-mail
if [ ! -f "$CERT/mail.crt" ]; then
  mkdir -p "$CERT"
  openssl req -x509 -newkey rsa:2048 -nodes -subj /CN=mail.quaretec.example -addext subjectAltName=DNS:mail.quaretec.example \
    -days 3650 -keyout "$CERT/mail.key" -out "$CERT/mail.crt" 2>/dev/null
  cert-sync --user --quiet "$CERT/mail.crt"
fi
mkdir -p "$RUN/mail/cur" "$RUN/mail/new" "$RUN/mail/tmp"
if ! (echo >/dev/tcp/127.0.0.1/25) 2>/dev/null; then
  nohup /usr/bin/python3 scripts/mail-sink.py 127.0.0.1 25 "$CERT/mail.crt" "$CERT/mail.key" "$RUN/mail" >"$RUN/mail.log" 2>&1 &
  echo $! >"$RUN/mail.pid"
fi
sed -e "s|@ROOT@|$SRC|g" -e "s|@PORT@|$PORT|g" -e "s|@FCGI@|$FCGI|g" scripts/nginx.conf >"$NGX/nginx.conf"
nginx -p "$NGX/" -c "$NGX/nginx.conf"

# 5. wait for the login page (the first request compiles the pages)
URL=http://127.0.0.1:$PORT
for _ in $(seq 1 120); do
  code=$(curl -s -o /dev/null -w '%{http_code}' --max-time 60 "$URL/Login1.aspx" || true)
  [ "$code" = 200 ] && break
  sleep 1
done
if [ "$code" != 200 ]; then
  echo "the portal did not answer (HTTP $code); see $RUN/fastcgi.log and $NGX/error.log"; tail -20 "$RUN/fastcgi.log"; exit 1
fi
echo "HRMS portal: $URL/Login1.aspx"
echo "users: admin / Admin@123 (access policy 1, admin dashboard), employee / Employee@123 (policy 2, employee dashboard),"
echo "       newuser / Welcome@123 (first login: must change the password), blocked / Blocked@123 (blocked)"
echo "payslip e-mails: the maildir $RUN/mail"
echo "stop with: scripts/start-portal.sh --stop"
