#!/usr/bin/env bash
# ./run.sh        builds and starts the program (on $DISPLAY, or under Xvfb when there is none)
# ./run.sh test   builds and runs all the tests
# Both start the stand-ins of stubs/ on 127.0.0.1 first, and stop them at the end.
set -e
cd "$(dirname "$0")"
dotnet build ZaltaTo.slnx -nologo -v q
export MONO_IOMAP=all
updates=stubs/UpdateServer/files
if [ "$1" = test ]; then
    updates=$(mktemp -d)
    cp stubs/UpdateServer/files/* "$updates"
    export MONO_EVENTLOG_TYPE=local:$updates/eventlog
else
    export MONO_EVENTLOG_TYPE=local:$PWD/eventlog
fi
export ZALTATO_UPDATES_DIR=$updates
dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServerStandIn.dll 14330 sa 'Senha#2026' stubs/SqlServer/data &
dotnet stubs/UpdateServer/bin/Debug/net10.0/UpdateServerStandIn.dll 18085 "$updates" &
trap 'kill $(jobs -p) 2>/dev/null; [ "$1" = test ] && rm -rf "$updates"' EXIT
for port in 14330 18085; do
    for i in $(seq 100); do (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.1; done
done
if [ "$1" = test ]; then
    xvfb-run -a dotnet test ZaltaTo.slnx --no-build
elif [ -n "$DISPLAY" ]; then
    mono src/bin/Debug/net48/ZaltaTo.exe
else
    xvfb-run -a mono src/bin/Debug/net48/ZaltaTo.exe
fi
