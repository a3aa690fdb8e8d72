#!/usr/bin/env bash
# ./run.sh test: builds every project and runs the tests.
set -e
cd "$(dirname "$0")"
dotnet build -nologo -v q
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/nunit.consolerunner/3.16.3/tools/nunit3-console.exe --noresult \
    003_TestCommonAliPay/bin/Debug/net48/TestCommonAliPay.dll
