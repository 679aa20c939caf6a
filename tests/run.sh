#!/usr/bin/env bash
# Ставит то, что нужно сборке и тестам, собирает расширение и запускает тесты под Mono в Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
packages="mono-complete libgdiplus xvfb gcc libsqlite3-0 libsqlite3-dev sqlite3"
if ! dpkg -s $packages >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $packages
fi
dotnet build tests
xvfb-run -a mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Debug/net48/CableTraysPlugin.Tests.dll -noshadow
