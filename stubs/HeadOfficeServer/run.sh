#!/bin/sh
# Starts the head-office server stand-in: the .asmx web services of this folder (code in bin/, built by
# `dotnet build stubs/HeadOfficeServer/HeadOfficeServer.csproj`) under Mono's xsp4. Address and port come from
# server.conf; HEADOFFICE_PORT overrides the port, HEADOFFICE_DATA the folder of headoffice.db (Web.config: ../../out/).
# Where xsp4 cannot start (Debian's xsp 4.2 under Mono 6.8 lacks Mono.Security's TLS classes), the same application
# runs under bin/HeadOfficeHost.exe, which takes xsp4's options.
DIR=$(cd "$(dirname "$0")" && pwd)
. "$DIR/server.conf"
PORT=${HEADOFFICE_PORT:-$PORT}
if xsp4 --version >/dev/null 2>&1; then
  exec xsp4 --address "$ADDRESS" --port "$PORT" --root "$DIR" --nonstop
fi
exec mono "$DIR/bin/HeadOfficeHost.exe" --address "$ADDRESS" --port "$PORT" --root "$DIR" --nonstop
