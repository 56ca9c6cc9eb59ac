#!/usr/bin/env bash
# Builds the whole solution and runs every test assembly under tests/ with the xunit console
# runner on Mono (under xvfb-run when there is no display). Prints "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build Ferret.sln -c Release -nologo -v q || { echo "build failed"; exit 1; }
RUNNER=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
started_site=0
if [ -x scripts/site.sh ]; then SITE_DAY_CLOCK=12:00:00 scripts/site.sh start && started_site=1; fi
passed=0; failed=0; rc=0
for dll in tests/*/bin/Release/*.Tests.dll; do
  [ -f "$dll" ] || continue
  log=$(mktemp)
  if [ -n "${DISPLAY:-}" ]; then run=(); else run=(xvfb-run -a); fi
  "${run[@]}" mono "$RUNNER" "$dll" -noshadow -parallel none 2>&1 | tee "$log"
  line=$(grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+" "$log" | tail -1)
  if [ -z "$line" ]; then echo "no summary from $dll"; rc=1; failed=$((failed+1)); continue; fi
  t=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$line"); e=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$line")
  f=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$line"); s=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$line")
  passed=$((passed + t - f - s)); failed=$((failed + f + e))
  rm -f "$log"
done
[ "$started_site" = 1 ] && scripts/site.sh stop
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$rc" -eq 0 ]
