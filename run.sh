#!/usr/bin/env bash
# Starts the server stand-in (stubs/CloudBoxServer), then CloudBox against it under Xvfb. Build both first:
#   dotnet build src/CloudBox.csproj && dotnet build stubs/CloudBoxServer/CloudBoxServer.csproj
# Usage: ./run.sh [httpPort] [xmppPort] [dataDir]      (log in as admin, zhangsan or lisi, any non-empty password)
set -euo pipefail
cd "$(dirname "$0")"
HTTP=${1:-8080} XMPP=${2:-5222} DATA=${3:-/tmp/cloudbox-server}
mono stubs/CloudBoxServer/bin/Debug/net48/CloudBoxServer.exe "$HTTP" "$DATA" "$XMPP" &
SERVER=$!
trap 'kill $SERVER' EXIT
until (echo >/dev/tcp/127.0.0.1/"$HTTP") 2>/dev/null; do sleep 0.2; done
http_proxy=http://127.0.0.1:$HTTP AGSXMPP_CONNECT_SERVER=127.0.0.1:$XMPP MONO_IOMAP=all \
    xvfb-run -a mono src/bin/Debug/net48/CloudBox.exe
