#!/usr/bin/env bash
# Stands in for the battery board and its serial line (no board is attached here).
#   stubs/board/start.sh        builds the pty shim (gcc) and the board (dotnet build), starts socat
#                               (/dev/ttyUSB0 <-> /tmp/ttyBMS) and the board on /tmp/ttyBMS, waits
#                               until both are up and prints the LD_PRELOAD value for the program
#   stubs/board/start.sh stop   stops the board and socat
# PIDs and logs: /tmp/melnebex-board/{socat,board}.{pid,log}. Starting again replaces a running pair.
# MELNEBEX_TTY=/dev/ttyUSBn gives a line of its own (far end /tmp/ttyBMS-ttyUSBn, state in
# /tmp/melnebex-board-ttyUSBn), so several lines and boards can run side by side.
set -e
here="$(cd "$(dirname "$0")" && pwd)"
shim="$here/build/ptyshim.so"
tty="${MELNEBEX_TTY:-/dev/ttyUSB0}"
suffix=""
[ "$tty" = /dev/ttyUSB0 ] || suffix="-$(basename "$tty")"
run="/tmp/melnebex-board$suffix"
far="/tmp/ttyBMS$suffix"

stop()
{
    for name in board socat; do
        if [ -f "$run/$name.pid" ]; then
            pid="$(cat "$run/$name.pid")"
            kill "$pid" 2>/dev/null || true
            for _ in $(seq 50); do
                kill -0 "$pid" 2>/dev/null || break
                sleep 0.1
            done
            rm -f "$run/$name.pid"
        fi
    done
}

if [ "$1" = "stop" ]; then
    stop
    echo "board and line stopped"
    exit 0
fi

stop
mkdir -p "$run" "$here/build"
gcc -shared -fPIC -O2 -o "$shim" "$here/ptyshim.c" -ldl
dotnet build "$here/Board.csproj" -nologo -v q >"$run/build.log" 2>&1 || { cat "$run/build.log"; exit 1; }

socat -d -d pty,raw,echo=0,link=$tty pty,raw,echo=0,link=$far </dev/null >"$run/socat.log" 2>&1 &
echo $! >"$run/socat.pid"
for _ in $(seq 100); do
    [ -e "$tty" ] && [ -e "$far" ] && break
    sleep 0.1
done
[ -e "$tty" ] || { cat "$run/socat.log"; stop; echo "line did not come up" >&2; exit 1; }

: >"$run/board.log"
LD_PRELOAD="$shim" mono "$here/bin/Debug/net48/Board.exe" "$far" </dev/null >"$run/board.log" 2>&1 &
board=$!
echo $board >"$run/board.pid"
for _ in $(seq 200); do
    grep -q "listening" "$run/board.log" && break
    kill -0 $board 2>/dev/null || break
    sleep 0.1
done
if ! grep -q "listening" "$run/board.log"; then
    cat "$run/board.log"
    kill -0 $board 2>/dev/null || { wait $board || echo "board exited with status $?" >&2; }
    stop
    echo "board did not come up" >&2
    exit 1
fi

grep "password" "$run/board.log"
echo "line $tty <-> $far and board up; log: $run/board.log"
echo "LD_PRELOAD=$shim"
