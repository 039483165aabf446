#!/usr/bin/env bash
# Installs what a new machine lacks: Mono (the portal's runtime), its FastCGI host, nginx and PostgreSQL.
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive
apt-get update -qq
apt-get install -y -qq mono-complete mono-fastcgi-server4 nginx-light postgresql fonts-dejavu-core >/dev/null
