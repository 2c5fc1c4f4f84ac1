#!/usr/bin/env bash
# Builds the program, the stand-ins in stubs/ and the tests, then:
#   ./run.sh test         runs all tests under Mono (in Xvfb) and ends with "N passed, N failed"
#   ./run.sh start [PORT] starts the server stand-in on 127.0.0.1:PORT (default 8080) and the program
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/HTTPWebCallApplication.Tests.csproj -nologo -v q
export MONO_IOMAP=all
display() { if [ -n "${DISPLAY:-}" ]; then "$@"; else xvfb-run -a "$@"; fi; }

case "${1:-}" in
test)
    console=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/nunit.consolerunner/3.16.3/tools/nunit3-console.exe)
    rm -f TestResult.xml
    display timeout 1500 mono "$console" tests/bin/Debug/net48/HTTPWebCallApplication.Tests.dll --inprocess --noheader || true
    passed=$(grep -o -m1 'passed="[0-9]*"' TestResult.xml | tr -dc 0-9)
    failed=$(grep -o -m1 'failed="[0-9]*"' TestResult.xml | tr -dc 0-9)
    echo "$passed passed, $failed failed"
    [ "$failed" = 0 ] && [ "$passed" -gt 0 ]
    ;;
start)
    port=${2:-8080}
    mono stubs/ServerStandIn/bin/Debug/net48/ServerStandIn.exe 127.0.0.1 "$port" &
    trap 'kill $! 2>/dev/null' EXIT
    echo "Log in at http://127.0.0.1:$port/ as admin / switch"
    cd src/bin/Debug/net48
    display mono HTTPWebCallApplication.exe
    ;;
*)
    echo "usage: $0 test | start [PORT]" >&2
    exit 2
    ;;
esac
