#!/usr/bin/env bash
# start.sh -- starts the stand-in for the gas detector, written for this project
# because no detector is attached here. It links a pseudo-terminal pair with socat
# (LINK, e.g. /dev/ttyUSB0, for the program under test; a private peer for the
# stand-in) and runs DeviceStandIn, a plain Modbus RTU slave that holds registers
# and answers from them (it does not emulate the detector's insides).
#
# Usage: start.sh [-l LINK] [-a ADDRESS] [-f REGISTERS] [COMMAND [ARGS...]]
#   -l LINK     pty link the program under test opens (default /dev/ttyUSB0)
#   -a ADDRESS  the stand-in's Modbus slave address (default 1)
#   -f REGISTERS  start values (default registers.txt beside this script)
#   COMMAND     run with LD_PRELOAD=<ptyhelper.so> and DEVICE_PORT=LINK exported;
#               afterwards everything is stopped and the script exits with
#               COMMAND's status. Without COMMAND the script runs until SIGTERM or
#               SIGINT (or until socat or the stand-in dies).
# The stand-in's request log ("ready ..." first, then one line per request) goes
# to this script's stdout; build output and errors go to stderr.
set -u

here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
helper="$here/ptyhelper.so"
exe="$here/bin/DeviceStandIn.exe"
link=/dev/ttyUSB0
addr=1
regs="$here/registers.txt"

usage() { echo "usage: $0 [-l LINK] [-a ADDRESS] [-f REGISTERS] [COMMAND [ARGS...]]" >&2; exit 2; }
while getopts ":l:a:f:h" opt; do
    case "$opt" in
        l) link="$OPTARG" ;;
        a) addr="$OPTARG" ;;
        f) regs="$OPTARG" ;;
        *) usage ;;
    esac
done
shift $((OPTIND - 1))
case "$addr" in ''|*[!0-9]*) usage ;; esac

# Build what is missing (quietly; output shown only on failure, on stderr).
if [ ! -f "$helper" ]; then
    gcc -shared -fPIC -o "$helper" "$here/ptyhelper.c" -ldl >&2 || { echo "start.sh: building ptyhelper.so failed" >&2; exit 1; }
fi
if [ ! -f "$exe" ]; then
    if ! out="$(dotnet build "$here/DeviceStandIn.csproj" -nologo -v q -o "$here/bin" 2>&1)"; then
        printf '%s\n' "$out" >&2; echo "start.sh: building DeviceStandIn failed" >&2; exit 1
    fi
fi

# socat replaces an existing link; do not steal one that is in use.
if [ -e "$link" ]; then
    echo "start.sh: $link already exists (another stand-in running? remove it if stale)" >&2
    exit 1
fi

peer="/tmp/allebex-device.$$"
socat_pid="" dev_pid="" cmd_pid=""

stop() {   # stop one child: TERM, then KILL after ~3 s
    local pid="$1" i
    [ -n "$pid" ] || return 0
    kill -TERM "$pid" 2>/dev/null || return 0
    for i in $(seq 30); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
    kill -KILL "$pid" 2>/dev/null
    wait "$pid" 2>/dev/null
}
cleanup() {
    trap - EXIT INT TERM
    stop "$cmd_pid"; stop "$dev_pid"; stop "$socat_pid"
    # socat removes its links when it ends; only the peer link is ours to remove if left.
    [ -L "$peer" ] && rm -f "$peer"
}
trap cleanup EXIT
trap 'exit 130' INT
trap 'exit 143' TERM

socat pty,raw,echo=0,link="$link" pty,raw,echo=0,link="$peer" </dev/null >&2 &
socat_pid=$!
for i in $(seq 100); do
    [ -e "$link" ] && [ -e "$peer" ] && break
    kill -0 "$socat_pid" 2>/dev/null || { echo "start.sh: socat failed" >&2; exit 1; }
    sleep 0.05
done
[ -e "$link" ] && [ -e "$peer" ] || { echo "start.sh: pty links did not appear" >&2; exit 1; }

LD_PRELOAD="$helper" mono "$exe" "$peer" "$addr" "$regs" </dev/null &
dev_pid=$!

# Wait until the stand-in has opened its pty end (it prints "ready ..." right after),
# without reading its stdout.
pts="$(readlink -f "$peer")"
ready=""
for i in $(seq 300); do
    kill -0 "$dev_pid" 2>/dev/null || { echo "start.sh: the stand-in exited" >&2; exit 1; }
    for fd in /proc/"$dev_pid"/fd/*; do
        [ "$(readlink "$fd" 2>/dev/null)" = "$pts" ] && { ready=1; break; }
    done
    [ -n "$ready" ] && break
    sleep 0.1
done
[ -n "$ready" ] || { echo "start.sh: the stand-in did not open $peer" >&2; exit 1; }

if [ $# -gt 0 ]; then
    # Run COMMAND (in the background so that TERM/INT reach the trap at once; stdin kept).
    export LD_PRELOAD="$helper" DEVICE_PORT="$link"
    "$@" <&0 &
    cmd_pid=$!
    wait "$cmd_pid"
    status=$?
    cmd_pid=""
    exit "$status"
fi

wait -n "$socat_pid" "$dev_pid"
echo "start.sh: socat or the stand-in ended unexpectedly" >&2
exit 1
