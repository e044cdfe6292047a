#!/usr/bin/env bash
# Start command: builds the program and its stand-ins, starts the robot stand-in on port N (default
# 9) in this terminal, where its commands are typed, and the program beside it (under xvfb-run -a
# on a machine without a display).
set -e
cd "$(dirname "$0")/.."
dotnet build src/Robotics.csproj -v q -nologo
export ALSA_CONFIG_PATH=$PWD/stubs/asound.conf LD_LIBRARY_PATH=$PWD/src/bin/Debug
cd src/bin/Debug
(sleep 1; mono Robotics.exe) &
exec python3 ../../../stubs/robot.py "${1:-9}"
