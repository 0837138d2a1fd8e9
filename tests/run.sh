#!/usr/bin/env bash
# The README's test command: build once, then run each test class in a test host of its own under Xvfb.
# Tests that run the program start it in AppDomains of their own; under Mono a process that has run many of
# them may crash or hang in native code, so every class gets a fresh process, and a class whose host crashed or
# ran past ten minutes (not one whose tests failed) runs once more. Ends with the plain line "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build BelsaVo.sln || exit 1
passed=0 failed=0 status=0
for class in $(grep -ho 'public class [A-Za-z]*Tests\b' tests/BelsaVo.Tests/*.cs | awk '{print $3}' | sort -u); do
  for try in 1 2; do
    out=$(timeout -k 10 600 xvfb-run -a dotnet test BelsaVo.sln --no-build --filter "FullyQualifiedName~BelsaVo.Tests.$class." 2>&1) \
      || [ $? != 124 ] || { pkill -f testhost.net48.exe; out="$out
Test Run Aborted: past ten minutes"; }
    echo "$out" | grep -E -A2 '^\s+Failed |Passed!|Failed!|crashed|aborted' | grep -v '^--$' 
    echo "$out" | grep -q 'Test host process crashed\|Test Run Aborted' || break
    echo "== $class: test host crashed, run again"
  done
  line=$(echo "$out" | grep -E '(Passed|Failed)!' | tail -1)
  p=$(echo "$line" | sed -n 's/.*Passed: *\([0-9]*\).*/\1/p'); f=$(echo "$line" | sed -n 's/.*Failed: *\([0-9]*\),.*/\1/p')
  [ -n "$line" ] || { f=1; echo "== $class: no result"; }
  passed=$((passed + ${p:-0})); failed=$((failed + ${f:-0}))
  [ "${f:-0}" = 0 ] || status=1
done
echo "$passed passed, $failed failed"
exit $status
