#!/bin/bash
# Installs with apt-get what building, running and testing PririLio needs here.
set -e
need=""
for p in mono-complete xvfb xauth cups printer-driver-cups-pdf python3 python3-aiosmtpd postgresql odbc-postgresql unixodbc poppler-utils; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q $need
fi
