#!/bin/bash
# Starts the drive stand-in on one end of a socat pty pair: start.sh CODE UNIT [UNIT...]
# Prints the other end's path (for STEP's port box), then the drive's request lines; Ctrl-C ends both.
set -e
cd "$(dirname "$0")"
dotnet build Drive.csproj -nologo -v q >&2
dir=$(mktemp -d)
trap 'kill $socat $drive 2>/dev/null; rm -rf "$dir"' EXIT
trap 'exit 130' INT TERM
socat pty,raw,echo=0,link="$dir/drive" pty,raw,echo=0,link="$dir/step" &
socat=$!
while [ ! -e "$dir/drive" ] || [ ! -e "$dir/step" ]; do sleep 0.1; done
LD_PRELOAD="$PWD/../serial/ptyshim.so" mono bin/Debug/net48/Drive.exe "$dir/drive" "$@" &
drive=$!
echo "$dir/step"
wait
