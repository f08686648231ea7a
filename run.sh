#!/bin/sh
# Builds the game and starts it. With no display (a server, CI) it runs on a virtual one, under
# Xvfb with the openbox window manager, so the full-screen window covers the screen.
set -e
cd "$(dirname "$0")"
dotnet build src/SelteRa.csproj -v quiet -nologo
game="dotnet src/bin/Debug/net10.0/SelteRa.dll"
# Without a sound card OpenAL plays to nothing instead of failing; the trailing comma lets it
# load its other backends after that one, so the microphone list it is asked for can be made.
if ! grep -q . /proc/asound/cards 2>/dev/null || grep -q 'no soundcards' /proc/asound/cards; then
    export ALSOFT_DRIVERS=null,
fi
if [ -z "$DISPLAY" ]; then
    exec xvfb-run -a -s "-screen 0 1280x720x24" sh -c "openbox & sleep 1; $game"
fi
exec $game
