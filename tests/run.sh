#!/usr/bin/env bash
# The README's test command: installs what is missing (Debian), builds the program and the tests,
# runs the tests under Xvfb and ends with the line "N passed, N failed".
set -u
cd "$(dirname "$0")/.."
need=""
for p in mono-complete xvfb xauth x11-utils libgl1-mesa-dri libglu1-mesa libgl-dev libx11-dev libxi-dev libxtst-dev gcc; do
	dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
	apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $need || exit 1
fi
dotnet build tests/GA.Tests/GA.Tests.csproj || exit 1
runner="$(dotnet nuget locals global-packages -l | sed 's/^[^:]*: *//')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
out=tests/GA.Tests/bin/Debug/net48
rm -f "$out/Log.txt" "$out/Errors.txt"
(cd "$out" && xvfb-run -a -s "-screen 0 1280x800x24" mono "$runner" GA.Tests.dll -noappdomain -parallel none) | tee /tmp/ga-tests.out
rc=${PIPESTATUS[0]}
line=$(grep -Eo "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+" /tmp/ga-tests.out | tail -n 1)
total=$(echo "$line" | sed -E 's/Total: ([0-9]+).*/\1/')
errors=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
failed=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
skipped=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
if [ -z "$line" ]; then total=0; errors=1; failed=0; skipped=0; fi
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
[ "$rc" -eq 0 ] && [ -n "$line" ] && [ "$failed" -eq 0 ] && [ "$errors" -eq 0 ]
