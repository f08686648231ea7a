#!/bin/sh
# Builds the game and runs its tests. The tests start the game, so with no display (a server, CI)
# they run on a virtual one under Xvfb; without a sound card OpenAL plays to nothing.
set -e
cd "$(dirname "$0")"
if ! grep -q . /proc/asound/cards 2>/dev/null || grep -q 'no soundcards' /proc/asound/cards; then
    export ALSOFT_DRIVERS=null,
fi
if [ -z "$DISPLAY" ]; then
    exec xvfb-run -a -s "-screen 0 1280x720x24" sh -c "openbox & sleep 1; dotnet test tests/SelteRa.Tests"
fi
exec dotnet test tests/SelteRa.Tests
