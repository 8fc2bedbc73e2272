#!/bin/bash
# Builds the screen, creates the SQLite database from src/Database when it is missing, and
# serves web/UID08022A.ashx with mono-fastcgi-server4 behind nginx on 127.0.0.1:$PORT
# (default 8080; the FastCGI port is $FCGI_PORT, default 9000) until Ctrl-C.
set -euo pipefail
cd "$(dirname "$0")/.."
PORT="${PORT:-8080}"
FCGI_PORT="${FCGI_PORT:-9000}"
WEB="$PWD/web"

dotnet build src/UID08022A.csproj -nologo -v quiet
mkdir -p "$WEB/bin" "$WEB/App_Data"
cp src/bin/Debug/net48/UID08022A.dll src/bin/Debug/net48/Ixlelin.Stubs.dll "$WEB/bin/"
if [ ! -f "$WEB/App_Data/ixlelin.db" ]; then
    cat src/Database/schema.sql src/Database/data.sql | sqlite3 "$WEB/App_Data/ixlelin.db"
fi

RUN="$(mktemp -d)"
sed -e "s|@RUN@|$RUN|g" -e "s|@PORT@|$PORT|g" -e "s|@FCGI_PORT@|$FCGI_PORT|g" -e "s|@WEB@|$WEB|g" web/nginx.conf > "$RUN/nginx.conf"
fastcgi-mono-server4 /applications=/:"$WEB" /socket=tcp:127.0.0.1:"$FCGI_PORT" &
FCGI=$!
trap 'kill $FCGI 2>/dev/null; rm -rf "$RUN"' EXIT
echo "Serving http://127.0.0.1:$PORT/UID08022A.ashx?ZZLiveBlock=LB0001"
nginx -p "$RUN" -c "$RUN/nginx.conf" -g 'daemon off;'
