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
