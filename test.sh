#!/bin/bash
# Builds the solution and runs the tests under Mono; ends with the line "N passed, N failed".
set -o pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Qualetec.slnx -nologo -v q -clp:ErrorsOnly || exit 1
# The runner sits beside the tests so that the client's start folder (plug-ins, Plugins/, its .config) is theirs.
cp ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/*.* tests/Qualetec.Tests/bin/Debug/
# No test domain (-noappdomain), so the runner takes the tests' .config: Mono could hang unloading that domain
# once all tests had finished (its timer thread, aborted while sorting, failed the unload).
cp tests/Qualetec.Tests/bin/Debug/Qualetec.Tests.dll.config tests/Qualetec.Tests/bin/Debug/xunit.console.exe.config
rm -f tests/result.xml
mono tests/Qualetec.Tests/bin/Debug/xunit.console.exe tests/Qualetec.Tests/bin/Debug/Qualetec.Tests.dll -noshadow -noappdomain -parallel none -xml tests/result.xml "$@"
rc=$?
python3 - <<'PY' || exit 1
import xml.etree.ElementTree as E
a = E.parse("tests/result.xml").getroot().find("assembly")
print(f"{a.get('passed')} passed, {a.get('failed')} failed")
PY
exit $rc
