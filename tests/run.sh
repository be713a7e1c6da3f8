#!/usr/bin/env bash
# Builds everything and runs the xunit tests on Mono under Xvfb, with the xunit console copied into
# the test output folder so that it is the program's startup folder (Template\, Content\ beside it).
# The tests start the stand-in server themselves. Last line: "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build TELVONIA.sln -c Release -nologo -v q || { echo "0 passed, 1 failed"; exit 1; }

export MONO_IOMAP=all
out=tests/TELVONIA.Tests/bin/Release/net48
cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/* "$out"/
log=$(mktemp)
# A home of its own: Mono's file dialogs remember their last folder there, and a remembered folder
# that no longer exists makes the dialog refuse the file names the tests type.
home=$(mktemp -d)
(cd "$out" && HOME="$home" xvfb-run -a mono xunit.console.exe TELVONIA.Tests.dll -noshadow -parallel none "$@") 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
total=$(grep -oE "Total: [0-9]+" "$log" | tail -1 | grep -oE "[0-9]+")
failed=$(grep -oE "Failed: [0-9]+" "$log" | tail -1 | grep -oE "[0-9]+")
errors=$(grep -oE "Errors: [0-9]+" "$log" | tail -1 | grep -oE "[0-9]+")
total=${total:-0}; failed=$(( ${failed:-0} + ${errors:-0} ))
[ "$total" -gt 0 ] || { failed=1; rc=1; }
echo "$(( total - failed )) passed, ${failed} failed"
exit $rc
