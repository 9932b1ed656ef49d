#!/bin/bash
# Builds the site and the tests, then runs the tests under Mono with xunit's console runner.
set -e
cd "$(dirname "$0")/.."
dotnet build tests/Tests.csproj
mono "$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Tests.dll "$@"
