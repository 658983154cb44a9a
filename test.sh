#!/usr/bin/env bash
# Builds Program.sln, makes the databases from their SQL scripts, and runs the tests under Mono
# and Xvfb. Prints "N passed, N failed" and exits non-zero when a step or a test fails.
set -euo pipefail
cd "$(dirname "$0")"

need=()
dpkg -s mono-devel >/dev/null 2>&1 || need+=(mono-devel)
command -v Xvfb >/dev/null || need+=(xvfb)
command -v xauth >/dev/null || need+=(xauth)
command -v sqlite3 >/dev/null || need+=(sqlite3)
dpkg -s unixodbc >/dev/null 2>&1 || need+=(unixodbc)
dpkg -s libsqliteodbc >/dev/null 2>&1 || need+=(libsqliteodbc)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

dotnet build Program.sln -nologo -v q -clp:ErrorsOnly

# Each part's databases: <part>/data/<name>.sql makes data/<name>.db; made again after the tests,
# which convert, add and delete templates and reports in them.
make_databases() {
  for sql in */data/*.sql; do
    db="data/$(basename "$sql" .sql).db"
    rm -f "$db"
    sqlite3 "$db" < "$sql"
  done
}
make_databases

display=99
while [ -e "/tmp/.X${display}-lock" ]; do display=$((display + 1)); done
Xvfb ":${display}" -screen 0 1280x1024x24 -nolisten tcp >/dev/null 2>&1 &
xvfb_pid=$!
trap 'kill $xvfb_pid 2>/dev/null || true' EXIT
export DISPLAY=":${display}" MONO_IOMAP=all

runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
set +e
mono "$runner" tests/Program.Tests/bin/Debug/net48/Program.Tests.dll -nologo -noshadow | tee /tmp/xunit-$$.log
status=${PIPESTATUS[0]}
set -e
make_databases
totals=$(grep -E "Total: [0-9]+" /tmp/xunit-$$.log | tail -1)
rm -f /tmp/xunit-$$.log
total=$(echo "$totals" | sed -E 's/.*Total: ([0-9]+).*/\1/')
errors=$(echo "$totals" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
failed=$(echo "$totals" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
skipped=$(echo "$totals" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
if [ -z "$totals" ]; then total=0; failed=0; errors=1; skipped=0; fi
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
[ "$status" -eq 0 ] && [ "$failed" -eq 0 ] && [ "$errors" -eq 0 ] && [ "$total" -gt 0 ]
