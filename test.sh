#!/usr/bin/env bash
# Builds everything and runs all tests under Mono (xvfb-run: the tests create forms). The console
# runner is copied beside the program, so that Application.StartupPath is the program's folder.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj -nologo -v q
cp "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe* \
	"${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/xunit.runner.*.dll bin/
cd bin
# Mono's file dialog opens in the folder it remembers in ~/.mono/mwf_config; where that folder is
# gone (say, the bin of a removed checkout) it ignores Open, and the test of the job list's import
# item waits on it for ever. The tests start from no remembered folder.
rm -f "$HOME/.mono/mwf_config"
MONO_IOMAP=all xvfb-run -a mono xunit.console.exe Tests.dll -noshadow -appdomains denied -parallel none "$@"
