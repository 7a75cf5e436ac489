#!/usr/bin/env bash
# Builds, starts the database and banking-service stand-ins, and starts the ERP host stand-in with the
# plug-in (under a virtual X display when there is no desktop). Arguments name a page call, e.g.
#   bash start.sh OpenAccountSummary '{"Iban":"TR110009010000000000000001","AccountNo":"10000001","Currency":"TRY"}' 'Örnek Bankası'
set -euo pipefail
cd "$(dirname "$0")"
export DOTNET_CLI_UI_LANGUAGE=en DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1 MONO_IOMAP=all
dotnet build fenmeLia.slnx > /dev/null
source stubs/stand-ins.sh
start_stand_ins
display=()
if [ -z "${DISPLAY:-}" ]; then display=(xvfb-run -a); fi
LANG=tr_TR.UTF-8 "${display[@]}" mono stubs/Host/bin/Debug/net48/Host.exe "$@"
