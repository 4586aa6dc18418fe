#!/usr/bin/env bash
# Starts (start) or stops (stop) the stand-in servers in the background, after `dotnet build Backend.sln`:
#  - the SGK e-prescription services (stubs/SgkService), https://127.0.0.1:8443
#  - the system's web API (stubs/ApiService), http://127.0.0.1:20156/api/, on the database of its .config
# Their output goes to stubs/logs/.
set -u
cd "$(dirname "$0")"
case "${1:-start}" in
  start)
    bash certs.sh || exit 1
    mkdir -p logs
    (cd SgkService && exec dotnet bin/Debug/net10.0/SgkService.dll --contentRoot "$PWD") > logs/sgk.log 2>&1 &
    echo $! > logs/sgk.pid
    mono ApiService/bin/Debug/net48/ApiService.exe > logs/api.log 2>&1 &
    echo $! > logs/api.pid
    for url in https://127.0.0.1:8443/ http://127.0.0.1:20156/api/; do
      for i in $(seq 60); do
        curl -s -o /dev/null "$url" && continue 2
        sleep 0.5
      done
      echo "the stand-in at $url did not start, see stubs/logs/" >&2; exit 1
    done ;;
  stop)
    for f in logs/*.pid; do [ -f "$f" ] && kill "$(cat "$f")" 2>/dev/null; rm -f "$f"; done; exit 0 ;;
esac
