#!/usr/bin/env bash
# Runs TrxAndroidServer here, under Mono and X, with the stand-ins of stubs/ (see README.md).
#   stubs/mono-host.sh run [scenario.json]   build, then start the program (and the scanner stand-in on
#                                            /dev/ttyUSB0 when a scenario is given)
#   stubs/mono-host.sh test                  build, run the tests, print "N passed, N failed"
# On $DISPLAY when it is set, else under xvfb-run with the icewm window manager.
set -eu -o pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
if [ -z "${DISPLAY:-}" ]; then
    exec xvfb-run -a -s "-screen 0 1280x800x24" bash -c 'icewm >/dev/null 2>&1 & sleep 1; bash "$0" "$@"' "$0" "$@"
fi
lib=$root/stubs/lib
mkdir -p "$lib"
gcc -shared -fPIC -O2 -o "$lib/libgdi32.so" "$root/stubs/gdi32.c" -l:libgdiplus.so.0 -l:libpangoft2-1.0.so.0
gcc -shared -fPIC -O2 -o "$lib/libwinmm.so" "$root/stubs/winmm.c" -lpthread
gcc -shared -fPIC -O2 -o "$lib/libptymodem.so" "$root/stubs/pty_modem_ioctl.c" -ldl
export LD_LIBRARY_PATH=$lib${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}
export LD_PRELOAD=$lib/libptymodem.so
case "${1:-run}" in
run)
    dotnet build -v q --nologo "$root/stubs/TrxMonoHost.csproj"
    if [ -n "${2:-}" ]; then
        python3 "$root/stubs/scanner.py" "$2" &
        scanner=$!
        trap 'kill $scanner 2>/dev/null' EXIT
        while [ ! -e /dev/ttyUSB0 ]; do sleep 0.2; done
    fi
    mono "$root/stubs/bin/Debug/net48/TrxMonoHost.exe"
    ;;
test)
    log=$(mktemp)
    for attempt in 1 2; do
        status=0
        dotnet test "$root/tests/TrxAndroidServer.Tests.csproj" 2>&1 | tee "$log" || status=1
        # Mono 6.8 on arm64 now and then dies of SIGSEGV in the unwinder as a thread exits (see README)
        grep -q "Test host process crashed" "$log" && [ $attempt = 1 ] || break
        echo "the test host crashed: running the tests again"
        pkill -f "$root/stubs/(scanner|android_client).py" || true
    done
    summary=$(sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\),.*/\2 passed, \1 failed/p' "$log" | tail -1)
    grep -q "Test Run Aborted" "$log" && summary=""
    [ -n "$summary" ] || { echo "the test run did not finish"; summary="0 passed, 1 failed"; status=1; }
    echo "$summary"
    rm -f "$log"
    exit $status
    ;;
esac
