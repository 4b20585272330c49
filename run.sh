#!/bin/bash
# Builds AudioSpy and either runs its tests ("./run.sh test") or starts it ("./run.sh start").
# Both start the sound server when none runs, and use Xvfb when there is no display.
set -e
cd "$(dirname "$0")"
pactl info >/dev/null 2>&1 || pulseaudio --daemonize=yes --exit-idle-time=-1 -n --load="module-null-sink sink_name=null" --load=module-native-protocol-unix
dotnet build AudioSpy.slnx
export MONO_IOMAP=all
display() { if [ -n "$DISPLAY" ]; then "$@"; else xvfb-run -a -s "-screen 0 1280x1024x24" "$@"; fi; }
case "$1" in
    test) display mono tests/bin/Debug/net48/xunit.console.exe tests/bin/Debug/net48/AudioSpy.Tests.dll -noappdomain ;;
    start) cd 001_AudioSpy/bin/Debug/net48 && display mono AudioSpy.exe ;;
    *) echo "usage: ./run.sh test|start"; exit 2 ;;
esac
