#!/usr/bin/env bash
# Builds the solution and starts, under Mono, the service on http://127.0.0.1:8080/ (nginx in front of
# fastcgi-mono-server4 serving src/InternalAPI) with the stand-ins in stubs/: SQL Server on 127.0.0.1:14338
# and the device-care API on http://127.0.0.1:8081/. Returns once all of them listen.
# A new start stops what the last one started; `./start.sh stop` only stops. Logs go to .run/.
set -euo pipefail
cd "$(dirname "$0")"
run="$PWD/.run"
for pidfile in "$run"/*.pid; do
    pid=$(cat "$pidfile" 2> /dev/null) || continue
    kill "$pid" 2> /dev/null || continue
    while kill -0 "$pid" 2> /dev/null; do sleep 0.2; done
done
rm -rf "$run"
[ "${1:-}" = stop ] && exit 0
dotnet build Backend.slnx
mkdir -p "$run/tmp"
nohup dotnet stubs/bin/Debug/net10.0/Stubs.dll > "$run/stubs.log" 2>&1 &
echo $! > "$run/stubs.pid"
nohup fastcgi-mono-server4 /applications=/:"$PWD/src/InternalAPI" /socket=tcp:127.0.0.1:9000 > "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"
nginx -p "$run/" -c "$PWD/nginx.conf"

wait_for() {
    for _ in $(seq 120); do
        "$@" > /dev/null 2>&1 && return 0
        sleep 1
    done
    echo "start.sh: no answer from: $*" >&2
    exit 1
}
wait_for bash -c '< /dev/tcp/127.0.0.1/14338'
wait_for curl -sf http://127.0.0.1:8081/api/status
wait_for curl -sf -X POST -d '' http://127.0.0.1:8080/MeldaLia.asmx/HelloWorld
echo "Listening on http://127.0.0.1:8080/ (Booking.asmx, MeldaLia.asmx)"
