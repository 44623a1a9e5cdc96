#!/usr/bin/env bash
# Starts JW: builds, installs the browser side, starts the SQL Server stand-in on data/JW.db (kept between
# starts), the Mono FastCGI server and nginx, all on 127.0.0.1. Ctrl-C stops all three.
set -u
cd "$(dirname "$0")"
dotnet build JW.sln -v q -nologo || exit 1
(cd Web && npm install --no-audit --no-fund) || exit 1
. deploy/services.sh
trap 'jw_stop; exit 0' INT TERM
jw_start data/JW.db || { jw_stop; exit 1; }
echo "JW is running: http://127.0.0.1:8080/JW/login/SysLogin.aspx (Ctrl-C stops it)"
wait
