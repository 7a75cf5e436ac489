# Sourced by run-tests.sh and start.sh: starts the SQL Server stand-in (127.0.0.1:14330, a fresh copy
# of the sample company) and the banking-service stand-in (127.0.0.1:18080) after a build, and stops
# them when the calling script ends.
STAND_IN_PIDS=()
STAND_IN_LOGS="${TMPDIR:-/tmp}/fenmeLia-stand-ins"

start_stand_ins() {
    local root; root="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
    mkdir -p "$STAND_IN_LOGS"
    dotnet "$root/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll" 14330 \
        "$root/stubs/SqlServer/bin/Debug/net10.0/seed.sql" "$root/fenmeLia/ELOGOBANKING.sql" \
        > "$STAND_IN_LOGS/sqlserver.log" 2>&1 &
    STAND_IN_PIDS+=($!)
    dotnet "$root/stubs/BankingService/bin/Debug/net10.0/BankingService.dll" 18080 \
        > "$STAND_IN_LOGS/bankingservice.log" 2>&1 &
    STAND_IN_PIDS+=($!)
    trap stop_stand_ins EXIT
    for port in 14330 18080; do
        for _ in $(seq 1 100); do
            (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
            sleep 0.2
        done
    done
}

stop_stand_ins() {
    for pid in "${STAND_IN_PIDS[@]}"; do kill "$pid" 2>/dev/null || true; done
    STAND_IN_PIDS=()
}
