#!/usr/bin/env bash
# Builds JW and runs its tests (tests/JW.Tests) under Mono with the xUnit console runner.
set -u
cd "$(dirname "$0")"
dotnet build JW.sln -v q -nologo || exit 1
runner=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
mono "$runner" tests/JW.Tests/bin/Debug/net48/JW.Tests.dll -parallel none "$@"
