#!/usr/bin/env bash
# Stand-in for a device with the app installed and its backend reachable: starts the backend stand-in, then the app on the
# Android host with OBRIVEX_BASE_URL pointing at it; the backend stops when the app quits.
cd "$(dirname "$0")/../.." || exit 1
port=${OBRIVEX_PORT:-5080}
for project in stubs/Backend/Backend.csproj stubs/AndroidHost/AndroidHost.csproj; do
    log=$(dotnet build "$project" --nologo 2>&1) || { echo "$log"; exit 1; }
done
dotnet stubs/Backend/bin/Debug/net10.0/Backend.dll --urls "http://127.0.0.1:$port" --Logging:LogLevel:Microsoft.Hosting=Warning &
backend=$!
trap 'kill $backend 2>/dev/null' EXIT
until (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null; do
    kill -0 $backend 2>/dev/null || exit 1
    sleep 0.2
done
OBRIVEX_BASE_URL="http://127.0.0.1:$port/" dotnet stubs/AndroidHost/bin/Debug/net10.0/AndroidHost.dll
