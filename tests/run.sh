#!/usr/bin/env bash
# The README's test command: build once, then run each test in a test host of its own under Xvfb.
# Tests that run the program start it in AppDomains of their own; under Mono a process that has started it more
# than once may crash or hang in native code, so every test gets a fresh process, and a test whose host crashed,
# ran past ten minutes or lost its display to another X server starting (not one that failed) runs once more.
# Ends with the plain line "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build BelsaVo.sln || exit 1
passed=0 failed=0 skipped=0
# timeout runs each test in a process group of its own (its id in $group): what is left of it afterwards, a test
# host that hung after a crash or ran past ten minutes, is ended with that group, and no other run's processes.
group=$(mktemp)
tests=$(dotnet test BelsaVo.sln --no-build --list-tests 2>/dev/null | sed -n 's/^    \(BelsaVo\.Tests\.[^(]*\)$/\1/p' | sort -u)
for t in $tests; do
  for try in 1 2; do
    out=$(timeout -k 10 600 bash -c 'ps -o pgid= $$ > "$0"; exec xvfb-run -a dotnet test BelsaVo.sln --no-build --filter "FullyQualifiedName=$1"' "$group" "$t" 2>&1) \
      || [ $? != 124 ] || out="$out
Test Run Aborted: past ten minutes"
    pkill -KILL -g $(cat "$group")
    echo "$out" | grep -q 'Test host process crashed\|Test Run Aborted\|Could not open display' || break
    echo "== $t: test host crashed, run again"
  done
  line=$(echo "$out" | grep -E '(Passed|Failed|Skipped)!' | tail -1)
  if echo "$out" | grep -q 'Test host process crashed\|Test Run Aborted' || [ -z "$line" ]; then
    failed=$((failed + 1)); echo "$out" | tail -20; echo "== $t: no result"
  elif echo "$line" | grep -q 'Failed: *0,'; then
    if echo "$line" | grep -q 'Skipped: *1,'; then skipped=$((skipped + 1)); echo "skipped $t"
    else passed=$((passed + 1)); echo "passed $t"; fi
  else
    failed=$((failed + 1)); echo "$out" | grep -E -A12 '^\s+Failed ' | grep -v '^\s*at System\.'
  fi
done
echo "$passed passed, $failed failed, $skipped skipped"
[ "$failed" = 0 ]
