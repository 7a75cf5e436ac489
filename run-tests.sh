#!/usr/bin/env bash
# Builds every part, starts the stand-ins the tests need, runs all tests, stops the stand-ins.
set -euo pipefail
cd "$(dirname "$0")"
export DOTNET_CLI_UI_LANGUAGE=en DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1 MONO_IOMAP=all
dotnet build fenmeLia.slnx
source stubs/stand-ins.sh
start_stand_ins
LANG=tr_TR.UTF-8 xvfb-run -a dotnet test fenmeLia.slnx --no-build
