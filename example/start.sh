#!/bin/sh
# Starts the skin-server stand-in on 127.0.0.1:8087 and the game's example with http_proxy pointing at it.
cd "$(dirname "$0")/.."
dotnet build example -v q --nologo && dotnet build stubs/SkinServer -v q --nologo || exit 1
dotnet stubs/SkinServer/bin/Debug/net10.0/SkinServer.dll 8087 &
trap 'kill $!' EXIT
sleep 1
http_proxy=http://127.0.0.1:8087 dotnet run --no-build --project example
