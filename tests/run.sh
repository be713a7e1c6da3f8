#!/usr/bin/env bash
# Builds everything, starts the stand-in server on a free loopback port and runs the xunit tests
# on Mono under Xvfb. Last line: "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build TELVONIA.sln -c Release -nologo -v q || { echo "0 passed, 1 failed"; exit 1; }

export MONO_IOMAP=all
out=tests/TELVONIA.Tests/bin/Release/net48
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
xvfb-run -a mono "$runner" "$out/TELVONIA.Tests.dll" -noshadow -parallel none 2>&1 | tee /tmp/xunit.log
rc=${PIPESTATUS[0]}
total=$(grep -oE "Total: [0-9]+" /tmp/xunit.log | tail -1 | grep -oE "[0-9]+")
failed=$(grep -oE "Failed: [0-9]+" /tmp/xunit.log | tail -1 | grep -oE "[0-9]+")
errors=$(grep -oE "Errors: [0-9]+" /tmp/xunit.log | tail -1 | grep -oE "[0-9]+")
total=${total:-0}; failed=$(( ${failed:-0} + ${errors:-0} ))
[ "$total" -gt 0 ] || { failed=1; rc=1; }
echo "$(( total - ${failed} )) passed, ${failed} failed"
exit $rc
