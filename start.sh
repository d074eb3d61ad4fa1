#!/usr/bin/env bash
# Starts a brand app on this machine: builds the server stand-in (stubs/Server) and the brand's Android
# head, starts the server on a free loopback port (in the background, stopped on exit; its one-time SMS
# codes are shown here), and runs the head on the phone stand-in with the screen on this terminal.
#   ./start.sh garvivel     ./start.sh evdanor
set -euo pipefail
cd "$(dirname "$0")"

case "${1:-}" in
  garvivel) head=006_KiltaMobiiliDroid; project=Garvivel.Droid ;;
  evdanor)  head=009_KiltaMobiiliDroid; project=Evdanor.Droid ;;
  *) echo "usage: $0 garvivel|evdanor" >&2; exit 2 ;;
esac
brand=$1

echo "Building the server and the $brand head..."
for p in stubs/Server/Server.csproj "$head/$project.csproj"; do
  out=$(dotnet build "$p" -nologo -v q 2>&1) || { echo "$out" | grep -E "error|rror:" >&2; exit 1; }
done

# The phone's own storage: preferences (KILTA_DEVICE_DIR) and its personal folder (HOME of the app, SQLite).
data="${XDG_DATA_HOME:-$HOME/.local/share}"
device="$data/KiltaMobiili/$brand"
mkdir -p "$device/home" 2>/dev/null || { device="/tmp/kiltamobiili-$USER/$brand"; mkdir -p "$device/home"; }

log="$device/server.log"
: > "$log"
pids=()
cleanup() { for p in "${pids[@]}"; do kill "$p" 2>/dev/null || true; done; }
trap cleanup EXIT

# The server's data and sign-ins are kept beside the phone's, so a second start finds them.
dotnet stubs/Server/bin/Debug/net10.0/Server.dll --urls http://127.0.0.1:0 --state "$device/server.json" >"$log" 2>&1 &
pids+=($!)
url=""
for _ in $(seq 1 150); do
  url=$(sed -n 's|^Server: web API \(http://127\.0\.0\.1:[0-9]*/\)api/.*|\1|p' "$log" | head -n 1)
  [ -n "$url" ] && break
  kill -0 "${pids[0]}" 2>/dev/null || { cat "$log" >&2; exit 1; }
  sleep 0.2
done
[ -n "$url" ] || { echo "the server did not start; see $log" >&2; exit 1; }
# The SMS the server sends (Garvivel's one-time codes) show on this terminal.
tail -n +1 -f --pid="${pids[0]}" "$log" | grep --line-buffered '^\[SMS' &
pids+=($!)

export KILTA_WEBAPI_URL="${url}api/"
export KILTA_FEED_URL="${url}feed/"
export KILTA_DEVICE_DIR="$device"
echo "Server: $KILTA_WEBAPI_URL (log $log); phone storage: $device"

HOME="$device/home" dotnet "$head/bin/Debug/net10.0/$project.dll"
