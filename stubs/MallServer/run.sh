#!/bin/sh
# Starts the mall server stand-in ("海鼎" system, SCLOHelper's host), built by
# `dotnet build stubs/MallServer/MallServer.csproj` into bin/. Address, port and log file come from server.conf;
# MALLSERVER_PORT overrides the port, MALLSERVER_LOG the log file. Every call is appended to the log, one line each.
DIR=$(cd "$(dirname "$0")" && pwd)
. "$DIR/server.conf"
PORT=${MALLSERVER_PORT:-$PORT}
LOG=${MALLSERVER_LOG:-$LOG}
case "$LOG" in /*) ;; *) LOG="$DIR/$LOG" ;; esac
exec mono "$DIR/bin/MallServer.exe" "$ADDRESS" "$PORT" "$LOG"
