#!/usr/bin/env bash
# Usage: README.md
set -e
cd "$(dirname "$0")"
for p in com.ralvatec TestCommonAliPay Site stubs/Gateway; do dotnet build -nologo -v q $p; done
trap 'kill $(jobs -p) 2>/dev/null' EXIT
mono stubs/Gateway/bin/Debug/net48/Gateway.exe &
fastcgi-mono-server4 /applications=/:"$PWD"/Site/src /socket=tcp:127.0.0.1:9000 &
nginx -p Site -c nginx.conf &
[ "$1" = test ] || { wait; exit; }
curl -sf --retry 60 --retry-connrefused --retry-delay 1 -o /dev/null http://127.0.0.1:8080/notify.aspx
mono ~/.nuget/packages/nunit.consolerunner/3.16.3/tools/nunit3-console.exe --noresult --inprocess \
    TestCommonAliPay/bin/Debug/net48/TestCommonAliPay.dll
