#!/usr/bin/env bash
# Builds everything and runs all tests under Mono (xvfb-run: the tests create forms).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
cd bin
MONO_IOMAP=all xvfb-run -a mono "$runner" Tests.dll -noshadow -parallel none
