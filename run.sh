#!/bin/bash
# Starts PririLio: the SQL Server stand-in (its database kept in var/MG.db), CUPS with the PDF printer,
# and the program under Mono with Argentina's regional settings.
set -e
cd "$(dirname "$0")"
bash scripts/install.sh
dotnet build src/PririLio.csproj -c Release -v q -nologo
bash scripts/cups.sh
mkdir -p var
port=$(sed -n 's/.*Data Source=127.0.0.1,\([0-9]*\).*/\1/p' src/App.config)
python3 stubs/sqlserver/tds_server.py --port "$port" --db var/MG.db --schema src/Database/MG.sql &
server=$!
trap 'kill $server' EXIT
sleep 1
export PATH="$PWD/stubs:$PATH" LANG=es_AR.UTF-8
mono src/bin/Release/net48/PririLio.exe
