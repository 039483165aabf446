#!/usr/bin/env bash
# Installs what a new machine lacks: Mono (the portal's runtime), its FastCGI host, nginx, PostgreSQL and the mail sink
# that receives the payslips (python3-aiosmtpd).
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive
apt-get update -qq
apt-get install -y -qq mono-complete mono-fastcgi-server4 nginx-light postgresql fonts-dejavu-core \
  python3-aiosmtpd openssl >/dev/null
