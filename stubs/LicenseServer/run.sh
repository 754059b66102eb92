#!/bin/sh
# Starts the licence server stand-in, built by `dotnet build stubs/LicenseServer/LicenseServer.csproj` into bin/.
# Address, port (LicensePort) and log file come from server.conf; LICENSESERVER_PORT overrides the port,
# LICENSESERVER_LOG the log file. Every request is appended to the log, one line each. It refuses every licence.
DIR=$(cd "$(dirname "$0")" && pwd)
. "$DIR/server.conf"
PORT=${LICENSESERVER_PORT:-$LicensePort}
LOG=${LICENSESERVER_LOG:-$LOG}
case "$LOG" in /*) ;; *) LOG="$DIR/$LOG" ;; esac
exec mono "$DIR/bin/LicenseServer.exe" "$ADDRESS" "$PORT" "$LOG"
