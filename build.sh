#!/usr/bin/env bash
# Builds everything into bin/ (the add-in, BIM360, office64, the stand-ins and the host) and runs
# all tests under Mono. Needs a display: run it under xvfb-run where there is none.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/OfficeRVT.Tests/OfficeRVT.Tests.csproj -nologo -v q
mono "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" bin/OfficeRVT.Tests.dll -noshadow
