#!/usr/bin/env bash
# Builds every project and runs the tests under Mono, on the display found or under Xvfb.
set -e
cd "$(dirname "$0")"
dotnet build DLSPro.sln -nologo -v q
export MONO_IOMAP=all
cd bin/tests
run=(mono runner/xunit.console.exe DLSPro.Tests.dll -parallel none -noshadow "$@")
if [ -n "$DISPLAY" ]; then "${run[@]}"; else xvfb-run -a -s "-screen 0 1280x1024x24" "${run[@]}"; fi
