#!/usr/bin/env bash
# Starts the browser: builds it when needed, starts the sync stand-in (stubs/SyncServer, on
# 127.0.0.1:${SYNC_PORT:-8700}; it points the browser's RemoteConfig at itself) and runs
# FerretBrowser.exe with MONO_IOMAP=all, under xvfb-run when there is no display.
# Arguments are handed to the browser (e.g. a URL to open).
set -euo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
PORT=${SYNC_PORT:-8700}
BIN=002_FerretBrowser/bin/Release
SYNC=stubs/SyncServer/bin/Release
if [ ! -f "$BIN/FerretBrowser.exe" ] || [ ! -f "$SYNC/SyncServer.exe" ] ||
   [ -n "$(find 001_FerretHttpLib 002_FerretBrowser/src 002_FerretBrowser/data 003_HelperAlvoLin stubs -path '*/obj' -prune -o -newer "$BIN/FerretBrowser.exe" -type f \( -name '*.cs' -o -name '*.resx' -o -name '*.sql' \) -print -quit)" ]; then
  dotnet build stubs/SyncServer/SyncServer.csproj -c Release -nologo -v q
  dotnet build 002_FerretBrowser/FerretBrowser.csproj -c Release -nologo -v q
fi
# One stand-in serves every start: a second start (e.g. with a URL while the browser runs) uses the
# one that already answers on the port.
if ! (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; then
  log=$(mktemp)
  (cd "$SYNC" && exec mono SyncServer.exe "$PORT") >"$log" 2>&1 &
  sync_pid=$!
  trap 'kill $sync_pid 2>/dev/null; rm -f "$log"' EXIT
  for _ in $(seq 100); do grep -q "SyncServer on" "$log" && break; kill -0 $sync_pid 2>/dev/null || { cat "$log"; exit 1; }; sleep 0.2; done
fi
# The splash takes its picture from the SplashScreenImage setting; without one it fetches a picture
# from the web. Point it at the local placeholder unless the user has set one.
python3 - "${XDG_DATA_HOME:-$HOME/.local/share}/FerretBrowser/Data/ferretdb_mini.fb" "$PWD/002_FerretBrowser/src/Properties/blank.ico" <<'EOF'
import sqlite3, sys
c = sqlite3.connect(sys.argv[1])
c.execute("insert or ignore into GlobalConfig (KeyName, KeyValue) values ('SplashScreenImage', ?)", (sys.argv[2],))
c.commit()
EOF
# The settings files the program ships (Settings/*.json beside it) go to the user's Settings folder
# when missing; the user's own are kept.
settings="${XDG_DATA_HOME:-$HOME/.local/share}/FerretBrowser/Settings"
mkdir -p "$settings"
for f in "$BIN"/Settings/*.json; do [ -e "$settings/${f##*/}" ] || cp "$f" "$settings/"; done
if [ -n "${DISPLAY:-}" ]; then run=(); else run=(xvfb-run -a -s "-screen 0 1280x800x24"); fi
cd "$BIN" && "${run[@]}" mono FerretBrowser.exe "$@"
