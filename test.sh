#!/usr/bin/env bash
# Installs what the build and the tests need, builds Backend.sln and runs every test under Mono.
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono-service >/dev/null 2>&1; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete
fi
export MONO_IOMAP=all MONO_THREADS_PER_CPU=200
dotnet build Backend.sln -nologo -v q -clp:ErrorsOnly
# The runner runs from the tests' folder and loads them in its own AppDomain (-noappdomain): unloading a second
# AppDomain under Mono can wait for minutes on the threads of the servers the tests started.
bin=tests/Backend.Tests/bin/Debug
cp "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.{console.exe,console.exe.config,runner.reporters.net452.dll,runner.utility.net452.dll} "$bin"/
status=0
mono "$bin"/xunit.console.exe "$bin"/Backend.Tests.dll -noshadow -noappdomain -parallel none -xml tests/results.xml || status=$?
python3 - <<'PY'
import xml.etree.ElementTree as ET
a = ET.parse("tests/results.xml").getroot().find("assembly")
total, failed = int(a.get("total")), int(a.get("failed")) + int(a.get("errors"))
print(f"{total - failed - int(a.get('skipped'))} passed, {failed} failed")
PY
exit $status
