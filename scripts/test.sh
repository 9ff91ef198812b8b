#!/usr/bin/env bash
# Builds, starts the program on a fresh database (port 8090), runs the tests against it, and stops
# what it started.
set -euo pipefail
top=$(cd "$(dirname "$0")/.." && pwd)
port="${PORT:-8090}"
dotnet build "$top/src/Lanravia.WebForm.csproj"
rm -f "$top/src/App_Data/webform.db"
trap '"$top/scripts/server.sh" stop' EXIT
"$top/scripts/server.sh" start "$port"
LD_LIBRARY_PATH="$top/src/bin" LANRAVIA_BASE_URL="http://127.0.0.1:$port" LANRAVIA_APP_DATA="$top/src/App_Data" LANRAVIA_MAIL_LOG="$top/run/mail.log" \
    dotnet test "$top/tests/Lanravia.WebForm.Tests/Lanravia.WebForm.Tests.csproj"
