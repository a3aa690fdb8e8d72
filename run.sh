#!/usr/bin/env bash
# ./run.sh: builds every project and serves the site on 127.0.0.1:8080 until Ctrl-C.
# ./run.sh test: builds, starts the same in the background and runs the tests.
set -e
cd "$(dirname "$0")"
dotnet build -nologo -v q
trap 'kill $(jobs -p) 2>/dev/null' EXIT
fastcgi-mono-server4 /applications=/:"$PWD"/004_part/src /socket=tcp:127.0.0.1:9000 &
nginx -p 004_part -c nginx.conf &
[ "$1" = test ] || wait
curl -sf --retry 60 --retry-connrefused --retry-delay 1 -o /dev/null http://127.0.0.1:8080/notify.aspx
mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/nunit.consolerunner/3.16.3/tools/nunit3-console.exe --noresult \
    003_TestCommonAliPay/bin/Debug/net48/TestCommonAliPay.dll
