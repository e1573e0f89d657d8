#!/usr/bin/env bash
# Builds the solution, starts the stand-ins and runs the tests under Mono (windows under Xvfb).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
# The program is for Indian accountants: Mono takes the culture (day-first dates) from LANG.
export LANG=en_IN.UTF-8
dotnet build JaldeTix.sln -nologo -v q
bash stubs/start-standins.sh
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
status=0
run() { xvfb-run -a mono "$runner" tests/bin/Debug/Tests.dll -noshadow -parallel none "$@" | tee -a "$log" || status=$?; }
if [ $# -gt 0 ]; then
  run "$@"
else
  # A runner a test class: Mono's windowing grows slower with each window a long run has made.
  for class in $(grep -lE '\[(Fact|Theory)' -r tests --include='*.cs' | xargs awk 'FNR==1{ns=""} /^namespace /{ns=$2} match($0, /class [A-Za-z]+Tests\>/){print ns"."substr($0, RSTART+6, RLENGTH-6)}' | sort -u); do
    run -class "$class"
  done
fi
summary=$(grep -oE 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' "$log" | grep -oE '[0-9]+' | paste - - - - | awk '{t+=$1; e+=$2; f+=$3; s+=$4} END {if (NR) print t, e, f, s}')
if [ -n "$summary" ]; then
  read -r total errors failed skipped <<<"$summary"
  echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed, $skipped skipped"
fi
rm -f "$log"
exit $status
