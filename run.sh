#!/usr/bin/env bash
# run.sh test   builds everything and runs the tests
# run.sh start  starts the program
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
case "${1:-}" in
  test)
    xvfb-run -a dotnet test Dorderix.slnx ;;
  start)
    dotnet build 001_DorderixUI -v q -nologo
    if [ -n "${DISPLAY:-}" ]; then mono 001_DorderixUI/bin/Debug/net48/Dorderix.UI.exe
    else xvfb-run -a mono 001_DorderixUI/bin/Debug/net48/Dorderix.UI.exe; fi ;;
  *) echo "usage: run.sh test|start" >&2; exit 2 ;;
esac
