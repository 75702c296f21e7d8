#!/usr/bin/env bash
# Builds the solution and runs the tests on a clean checkout.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null 2>&1; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-complete
fi
export MONO_IOMAP=all
dotnet build Torvavan.slnx -c Release
# The stub trading server (stubs/) answers the service tests; stopped when this script ends.
bash stubs/run-server.sh --background
trap 'bash stubs/run-server.sh --stop' EXIT
dotnet test tests/Torvavan.Tests/Torvavan.Tests.csproj -c Release --no-build
