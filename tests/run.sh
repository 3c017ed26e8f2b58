#!/bin/bash
# Builds the program and its tests and runs the tests under Mono (in a virtual X display, for the
# tests that create controls). Arguments go on to the runner (-class, -method).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/Fenvito.Tests.csproj -c Release -nologo -v q
export MONO_IOMAP=all
# The program runs in the German culture, as its start command in README does.
export LANG=de_DE.UTF-8
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')
# The tests keep the program's settings (HKCU, Mono's registry under $HOME) apart from the user's.
HOME=$(mktemp -d)
export HOME
# The quick-print setup (014) stores an entry only for an installed printer: the tests have a CUPS of
# their own (its socket under $HOME, CUPS_SERVER) with one queue, "Testdrucker", printing to /dev/null.
mkdir -p "$HOME/cups/spool" "$HOME/cups/cache" "$HOME/cups/state" "$HOME/cups/log"
printf 'Listen %s\n<Location />\n  Order allow,deny\n  Allow all\n</Location>\n' "$HOME/cups/sock" > "$HOME/cups/cupsd.conf"
printf 'ServerRoot %s\nRequestRoot %s\nCacheDir %s\nStateDir %s\nErrorLog %s\nAccessLog %s\nPageLog %s\nFileDevice Yes\n' \
  "$HOME/cups" "$HOME/cups/spool" "$HOME/cups/cache" "$HOME/cups/state" "$HOME/cups/log/error_log" "$HOME/cups/log/access_log" "$HOME/cups/log/page_log" > "$HOME/cups/cups-files.conf"
cupsd -f -c "$HOME/cups/cupsd.conf" -s "$HOME/cups/cups-files.conf" &
cups=$!
trap 'kill $cups' EXIT
export CUPS_SERVER=$HOME/cups/sock
for i in $(seq 30); do [ -S "$CUPS_SERVER" ] && break; sleep 1; done
lpadmin -p Testdrucker -E -v file:///dev/null -P tests/Testdrucker.ppd 2>/dev/null
# A copy of the runner of its own: the program writes its logs beside the running executable.
cp -r "$packages/xunit.runner.console/2.9.3/tools/net48" "$HOME/runner"
run() {
  xvfb-run -a timeout -k 30 900 mono "$HOME/runner/xunit.console.exe" tests/bin/Release/net48/Fenvito.Tests.dll -noshadow "$@"
}
# Mono dies now and then of a segmentation fault in the middle of a run (about one run in ten here,
# with no test failed and no stack written), and once in some twenty runs it hung (a run takes one
# to three minutes): a run killed by a signal, or stopped after 15 minutes (killed 30 s later if it
# hangs on), is started once more.
rc=0
run "$@" || rc=$?
if [ "$rc" -gt 128 ] || [ "$rc" -eq 124 ]; then
  echo "The test run died ($rc); running it once more." >&2
  rc=0
  run "$@" || rc=$?
fi
exit "$rc"
