#!/usr/bin/env bash
# The start: builds, starts the stand-in game server on this machine, then the game (the example host) against it.
# The game reads its commands from the console (type "help" for the list). BUBBLE_PORT sets the server's port,
# BUBBLE_USER the phone's signed-in user (read by the game).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Game.slnx -v q -nologo -clp:NoSummary
mkdir -p .run
port=${BUBBLE_PORT:-8889}
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "$port" > .run/server.log 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
BUBBLE_PORT=$port dotnet example/bin/Debug/net10.0/Example.dll
