#!/bin/bash
# Stand-in for "cscript Prnport.vbs -a -r PORT -h HOST -o raw -n NUMBER": adds a standard TCP/IP port,
# recorded as the line "PORT HOST raw NUMBER" in tcpip-ports.txt of the stand-in machine.
[ "$1" = "-a" ] || exit 1
while [ $# -gt 0 ]; do
    case $1 in
        -r) port=$2; shift ;;
        -h) host=$2; shift ;;
        -o) protocol=$2; shift ;;
        -n) number=$2; shift ;;
    esac
    shift
done
[ -n "$port" ] && [ -n "$host" ] || exit 1
machine=$(dirname "$(dirname "$(readlink -f /Windows)")")
echo "$port $host $protocol $number" >> "$machine/tcpip-ports.txt"
