#!/usr/bin/env bash
# スイート全体をビルドし、テストを Mono + Xvfb で実行する（サービスは scripts/services.sh で起動済みのこと）。
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build Suite.sln -nologo -v q
cd tests/bin
set +e
MONO_IOMAP=all xvfb-run -a mono xunit.console.exe Suite.Tests.dll -noshadow -parallel none | tee /tmp/suite-tests.log
rc=${PIPESTATUS[0]}
set -e
# 最終行: "N passed, N failed, N skipped"
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' /tmp/suite-tests.log |
  awk '{t+=$1; e+=$2; f+=$3; s+=$4} END {printf "%d passed, %d failed, %d skipped\n", t-f-s, f+e, s}'
exit $rc
