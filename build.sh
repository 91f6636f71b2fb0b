#!/usr/bin/env bash
# Builds everything and runs the tests: bash build.sh
set -euo pipefail
cd "$(dirname "$0")"
make -C stubs/devices
dotnet build Parts.slnx -nologo -v minimal
log=$(mktemp)
dotnet test tests/Tests.csproj --no-build -nologo -v minimal | tee "$log"
sed -n 's/.*Failed: *\([0-9]*\), Passed: *\([0-9]*\),.*/tests: \2 passed, \1 failed/p' "$log"
