#!/usr/bin/env bash
# Builds every part and runs it on Mono, with the SQL Server stand-in (stubs/SqlServer) on a fresh
# data folder (data/), installing with apt-get what is missing.
#   bash run.sh test                      build, then run the tests
#   bash run.sh site [--script DB=FILE]   the search site on http://127.0.0.1:8080/ until Ctrl-C
#   bash run.sh example [--script DB=FILE] the libraries' example
# --script runs one's own T-SQL rows into a database after the schemas in db/.
set -euo pipefail
cd "$(dirname "$0")"
root=$(pwd)
command=${1:-test}
shift || true

need() {
    local missing=()
    for package in "$@"; do
        dpkg -s "$package" >/dev/null 2>&1 || missing+=("$package")
    done
    if [ ${#missing[@]} -gt 0 ]; then
        apt-get update -qq
        DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}" >/dev/null
    fi
}

pids=()
stop() {
    for pid in "${pids[@]}"; do kill "$pid" 2>/dev/null || true; done
    wait 2>/dev/null || true
}
trap stop EXIT
trap 'exit 130' INT TERM

wait_for() { # file text
    for _ in $(seq 150); do
        grep -q "$2" "$1" 2>/dev/null && return 0
        sleep 0.2
    done
    cat "$1"
    exit 1
}

start_sql_server() {
    rm -rf data
    mkdir -p data
    dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll --data data/sql \
        --script IXDEBEX=db/IXDEBEX.sql --script FtpSearch=db/FtpSearch.sql "$@" > data/sqlserver.log 2>&1 &
    pids+=($!)
    wait_for data/sqlserver.log listening
}

case "$command" in
    test)
        need mono-complete xvfb
        dotnet build FtpSearchIXDEBEX.slnx -nologo -v q -clp:NoSummary
        start_sql_server
        if [ -z "${DISPLAY:-}" ]; then
            Xvfb :97 -nolisten tcp >/dev/null 2>&1 &
            pids+=($!)
            export DISPLAY=:97
            for _ in $(seq 50); do [ -e /tmp/.X11-unix/X97 ] && break; sleep 0.1; done
        fi
        runner=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe
        status=0
        mono "$runner" tests/bin/Debug/net48/Tests.dll -parallel none -noshadow | tee data/tests.log || status=$?
        # The plain closing line: N passed, N failed.
        sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' data/tests.log |
            tail -1 | while read -r total errors failed skipped; do
                echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed, $skipped skipped"
            done
        exit $status
        ;;
    site)
        need mono-complete nginx-light mono-fastcgi-server4
        dotnet build FtpSearchIXDEBEX.slnx -nologo -v q -clp:NoSummary
        start_sql_server "$@"
        fastcgi-mono-server4 /applications=/:"$root/Web" /socket=tcp:127.0.0.1:9000 > data/fastcgi.log 2>&1 &
        pids+=($!)
        mkdir -p data/nginx-body data/nginx-fastcgi data/nginx-proxy
        nginx -p "$root/" -c Web/nginx.conf &
        pids+=($!)
        echo "The site is on http://127.0.0.1:8080/ (Ctrl-C stops it)."
        wait
        ;;
    example)
        need mono-complete
        dotnet build FtpSearchIXDEBEX.slnx -nologo -v q -clp:NoSummary
        start_sql_server "$@"
        mono examples/Example/bin/Debug/net48/Example.exe
        ;;
    *)
        echo "usage: bash run.sh test|site|example [--script DB=FILE]..." >&2
        exit 2
        ;;
esac
