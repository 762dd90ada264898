#!/usr/bin/env bash
# run.sh test   builds everything, starts the stand-ins (a new database) and runs the tests
# run.sh start  starts the stand-ins and the program (its database: dorderix.sqlite)
# run.sh example person NAME | movie TITLE   asks the DORDERIX web-service stand-in
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
# the scraper's http://www.imdb.com is the IMDb stand-in (stubs/Web), reached as a proxy; only the
# tests and the program get it, so that the build still reaches NuGet
imdb=http://127.0.0.1:14380
pids=""
trap 'kill $pids 2>/dev/null; wait' EXIT

# stand_in PORT PROGRAM ARGS...: starts a stand-in from stubs/ and waits for its port
stand_in() {
  local port=$1; shift
  dotnet "$@" & pids="$pids $!"
  for _ in $(seq 100); do (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && return; sleep 0.2; done
  echo "stand-in on port $port did not start" >&2; exit 1
}

case "${1:-}" in
  test)
    dotnet build Dorderix.slnx -v q -nologo
    db=$(mktemp -u /tmp/dorderix-test.XXXXXX.sqlite)
    stand_in 14331 stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll 14331 "$db" 002_DorderixSerialization/schema.sql
    stand_in 14380 stubs/Web/bin/Debug/net10.0/Web.dll 14380
    http_proxy=$imdb xvfb-run -a dotnet test Dorderix.slnx --no-build "${@:2}"
    rm -f "$db" ;;
  start)
    dotnet build Dorderix.slnx -v q -nologo
    stand_in 14330 stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll 14330 dorderix.sqlite 002_DorderixSerialization/schema.sql
    stand_in 14380 stubs/Web/bin/Debug/net10.0/Web.dll 14380
    export http_proxy=$imdb
    if [ -n "${DISPLAY:-}" ]; then mono 001_DorderixUI/bin/Debug/net48/Dorderix.UI.exe
    else xvfb-run -a mono 001_DorderixUI/bin/Debug/net48/Dorderix.UI.exe; fi ;;
  example)
    dotnet build examples/DorderixLookup -v q -nologo >/dev/null
    dotnet build stubs/Web -v q -nologo >/dev/null
    stand_in 14380 stubs/Web/bin/Debug/net10.0/Web.dll 14380 >/dev/null
    mono examples/DorderixLookup/bin/Debug/net48/DorderixLookup.exe "${@:2}" ;;
  *) echo "usage: run.sh test|start|example" >&2; exit 2 ;;
esac
