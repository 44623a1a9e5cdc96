#!/usr/bin/env bash
# Builds JW, starts its services on a fresh database, runs the tests (tests/JW.Tests) under Mono with the
# xUnit console runner, and stops what it started. Exits with the runner's code.
set -u
cd "$(dirname "$0")"
dotnet build JW.sln -v q -nologo || exit 1
. deploy/services.sh
mkdir -p data && rm -f data/test.db*
jw_start data/test.db || { jw_stop; exit 1; }
runner=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
mono "$runner" tests/JW.Tests/bin/Debug/net48/JW.Tests.dll -parallel none "$@"
code=$?
jw_stop
exit $code
