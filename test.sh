#!/bin/sh
# Builds every part and runs all tests under Mono (64-bit), with xvfb for Windows Forms and MONO_IOMAP=all for backslash paths.
set -e
cd "$(dirname "$0")"
dotnet build parts.sln -c Release -nologo -v q
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')
runner=$(ls "$packages"xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
cd tests/bin/Release/net48
status=0
MONO_IOMAP=all xvfb-run -a mono "$runner" Tests.dll -noshadow -xml results.xml "$@" || status=$?
python3 -c "import xml.etree.ElementTree as E; a=E.parse('results.xml').getroot().find('assembly'); print('Tests: %s passed, %s failed' % (a.get('passed'), int(a.get('failed')) + int(a.get('errors'))))"
exit $status
