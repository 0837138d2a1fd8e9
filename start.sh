#!/usr/bin/env bash
# Start the program: build if needed, start the game server stand-in, put the data of 002_BelsaVoXnaWn/AppData
# where the program reads it, run BelsaVo.Xna.Wn.exe under Mono (under xvfb-run when there is no DISPLAY).
# Needs root (or write access) for /etc/hosts and /usr/share/BelsaVo.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$PWD
ART=${ARTIFACTS:-$ROOT/artifacts}
BIN=$ART/bin/BelsaVo.Xna.Wn/debug
SRV=$ART/bin/GameServer/debug

# Build when the program or the server is missing or a source is newer than it.
if [ ! -f "$BIN/BelsaVo.Xna.Wn.exe" ] || [ ! -f "$SRV/GameServer.exe" ] || \
   [ -n "$(find 001_BelsaVo 002_BelsaVoXnaWn 003_NSpeex 004_BelsaVo stubs -newer "$BIN/BelsaVo.Xna.Wn.exe" \
        \( -name '*.cs' -o -name '*.resx' -o -name '*.csproj' -o -name '*.c' -o -name '*.config' \) -print -quit)" ]; then
  dotnet build 002_BelsaVoXnaWn/BelsaVo.Xna.Wn.csproj --artifacts-path "$ART"
  dotnet build stubs/GameServer/GameServer.csproj --artifacts-path "$ART"
fi

# Game server stand-in: the host names to 127.0.0.1, then the six services; stopped when the program ends.
stubs/GameServer/hosts.sh
mono "$SRV/GameServer.exe" &
SERVER=$!
trap 'kill $SERVER 2>/dev/null || true' EXIT
sleep 1

# Where AppData.cs puts its folders under Mono: ProductPath = Application.CommonAppDataPath without the version,
# /usr/share/<company>/<product> (BelsaVo and Wn, from the entry namespace BelsaVo.Xna.Wn); the company folder
# ends with BelsaVo, so Common8 is /usr/share/BelsaVo/Common8.
export APPDATA_SRC=$ROOT/002_BelsaVoXnaWn/AppData PRODUCT_PATH=/usr/share/BelsaVo/Wn COMMON8_PATH=/usr/share/BelsaVo/Common8
csharp -r:"$BIN/BelsaVo.dll" -r:System.Drawing 002_BelsaVoXnaWn/InstallAppData.csx
# The Go engine stand-in (stubs/engine) where the index puts Global.BelsaVo7M.
cp "$BIN/libBelsaVo7M.so" "$COMMON8_PATH/U0000001.dll"
# TorraNia copies it once for each further engine (U0000001_1.dll, ...) and keeps the copies: drop the old ones.
rm -f "$COMMON8_PATH"/U0000001_*.dll

# The web browser stand-in (stubs/browser/IEXPLORE.EXE) that Gbl.ConnectUrl starts by name.
export PATH=$ROOT/stubs/browser:$PATH

# The code builds its paths with backslashes; MONO_IOMAP=all maps them to '/'.
export MONO_IOMAP=all
if [ -n "${DISPLAY:-}" ]; then
  mono "$BIN/BelsaVo.Xna.Wn.exe" "$@"
  # 重新登录 (Application.Restart) starts the program anew from the one that ends: the stand-in stays while it runs.
  while pgrep -s 0 -f "$BIN/BelsaVo.Xna.Wn.exe" > /dev/null; do sleep 1; done
else
  xvfb-run -a -s "-screen 0 1280x1024x24" mono "$BIN/BelsaVo.Xna.Wn.exe" "$@"
fi
