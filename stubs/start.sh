#!/usr/bin/env bash
# Start script for the stand-ins: the backend stand-in on a free loopback port, then the app in the Android device stand-in pointed at it.
# Usage: stubs/start.sh [--data <folder>] [--log]   (the arguments go to stubs/AndroidHost; actions are read from standard input)
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
# One request-signing secret for the app and the backend, made for this run unless given.
export PELVARA_CHECKSUM_SECRET="${PELVARA_CHECKSUM_SECRET:-$(od -An -N24 -tx1 /dev/urandom | tr -d ' \n')}"
# The Play Integrity stand-in answers for any cloud project; without a number the app's attestation is off.
export PELVARA_GOOGLE_PROJECT="${PELVARA_GOOGLE_PROJECT:-1}"
log="$(mktemp -t pelvara-backend.XXXXXX)"
for project in Backend/PELVARA.Backend AndroidHost/PELVARA.AndroidHost; do
  dotnet build "$root/stubs/$project.csproj" -v q -nologo >"$log" 2>&1 || { cat "$log" >&2; exit 1; }
done

# Port 0: the backend takes a free port and names it in its log.
dotnet run --project "$root/stubs/Backend/PELVARA.Backend.csproj" --no-build -- --urls http://127.0.0.1:0 >"$log" 2>&1 &
backend=$!
trap 'kill $backend 2>/dev/null; wait $backend 2>/dev/null' EXIT
url=""
until [ -n "$url" ]; do
  kill -0 "$backend" 2>/dev/null || { cat "$log" >&2; exit 1; }
  sleep 0.2
  url="$(grep -aom1 'http://127\.0\.0\.1:[0-9]*' "$log" || true)"
done
echo "backend: $url (its log, with the SMS codes it sends: $log)" >&2

PELVARA_API_URL="$url" dotnet run --project "$root/stubs/AndroidHost/PELVARA.AndroidHost.csproj" --no-build -- "$@"
