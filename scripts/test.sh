#!/usr/bin/env bash
# スイート全体をビルドし、テストを Mono + Xvfb で実行する（サービスは scripts/services.sh で起動済みのこと）。
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build Suite.sln -nologo -v q
MONO_IOMAP=all xvfb-run -a dotnet test tests/tests.csproj --no-build -nologo
