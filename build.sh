#!/usr/bin/env bash
# Builds everything and runs the tests: bash build.sh
set -euo pipefail
cd "$(dirname "$0")"
make -C stubs/devices
dotnet build Parts.slnx -nologo -v minimal
dotnet test tests/Tests.csproj --no-build -nologo -v minimal
