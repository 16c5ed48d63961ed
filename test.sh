#!/usr/bin/env bash
# Builds every project of GALDELIO.sln and runs all tests under Mono (forms under Xvfb).
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
# Mono keeps the machine registry in files: the tests get a fresh one
export MONO_REGISTRY_PATH="$(mktemp -d)"
trap 'rm -rf "$MONO_REGISTRY_PATH"' EXIT
dotnet build GALDELIO.sln -c Release -v q -clp:NoSummary
runner=$(ls ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
# The runner runs from the test output folder, so the program's data files that the build copies
# there lie beside the executable (Application.ExecutablePath) as they do beside GALDELIO.exe.
out=tests/GALDELIO.Tests/bin/Release/net48
cp -u "$(dirname "$runner")"/* "$out"/
# The tests get a temporary folder and a home folder of their own: the file dialogs they open list the folder that
# Mono's last dialog chose (~/.mono/mwf_config), else the temporary one. The user's own last folder, a crowded /tmp with
# pictures, stopped every run: Mono fails to draw a crowded list, and its thumbnail thread and the dialog's close wait on each other.
tests_home="$(mktemp -d)"
export TMPDIR="$(mktemp -d)"
trap 'rm -rf "$MONO_REGISTRY_PATH" "$TMPDIR" "$tests_home"' EXIT
# A whole run takes about three minutes. Mono's forms under Xvfb can, rarely, stop a run for good (a list view's paint
# loop in the import's DoEvents was seen): a run that has not ended in 10 minutes prints its threads (SIGQUIT) and runs again, at most three times.
# So does a run that Mono aborts (libgdiplus once freed a font twice as the process ended); Mono's crash report, which then hung, is left off.
export MONO_DEBUG=no-gdb-backtrace
for attempt in 1 2 3; do
  status=0
  find "$TMPDIR" "$tests_home" -mindepth 1 -delete
  # Mono's file dialog begins at the home's Desktop, and a missing one stops it with a box
  mkdir "$tests_home/Desktop"
  HOME="$tests_home" timeout -s QUIT -k 30 600 xvfb-run -a -n $((100 + RANDOM % 5000)) mono "$out/xunit.console.exe" "$out/GALDELIO.Tests.dll" -noshadow -parallel none -xml tests/results.xml || status=$?
  [ "$status" = 124 ] || [ "$status" = 134 ] || [ "$status" = 137 ] || break
done
[ "$status" = 0 ] || exit "$status"
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse("tests/results.xml").getroot().find("assembly")
print(f"{int(a.get('passed'))} passed, {int(a.get('failed')) + int(a.get('errors', 0))} failed, {a.get('skipped')} skipped")
PY
