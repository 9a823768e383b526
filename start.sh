#!/usr/bin/env bash
# Starts DLS Pro the way its users do: install once, then run, with the stand-ins it talks to
# (the MCPH communications service and the update FTP server), on the display found or under Xvfb.
set -e
cd "$(dirname "$0")"
root=$PWD

need=()
command -v mono >/dev/null || need+=(mono-devel)
[ -n "$DISPLAY" ] || command -v xvfb-run >/dev/null || need+=(xvfb xauth)
/usr/bin/python3 -c "import pyftpdlib" 2>/dev/null || need+=(python3-pyftpdlib)
ls /usr/lib/*-linux-gnu/libsqlite3.so.0 >/dev/null 2>&1 || need+=(libsqlite3-0)
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${need[@]}"
fi

[ -f bin/DLSPro/DLSPro.exe ] || dotnet build DLSPro.sln -nologo -v q
export MONO_IOMAP=all

# The installer writes this machine's hardware key into DLSPro.exe.config while none is there.
if grep -q 'key="HardwareKey" value=""' bin/DLSPro/DLSPro.exe.config; then
  (cd bin/DLSPro && mono /usr/lib/mono/4.5/installutil.exe DLSPro.exe)
fi

export PATH="$root/stubs/xdg-open:$PATH"
pids=()
trap 'kill "${pids[@]}" 2>/dev/null || true' EXIT
bin/MCPH/MCPH bin/MCPH/MCPH.exe & pids+=($!)
stubs/ftp/serve.sh & pids+=($!)

cd bin/DLSPro
if [ -n "$DISPLAY" ]; then
  mono DLSPro.exe
else
  xvfb-run -a -s "-screen 0 1280x1024x24" mono DLSPro.exe
fi
