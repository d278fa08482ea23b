#!/bin/bash
# Installs what is missing, builds PririLio and runs all its tests (under Xvfb, with Argentina's regional settings).
set -e
cd "$(dirname "$0")"
bash scripts/install.sh
bash scripts/cups.sh
export LANG=es_AR.UTF-8 DOTNET_CLI_UI_LANGUAGE=en
xvfb-run -a dotnet test tests/PririLio.Tests
