#!/bin/bash
# Builds PriviRex and starts it on the stand-in machine of setup.sh, on the X screen DISPLAY names.
set -e
top=$(cd "$(dirname "$0")/../.." && pwd)
dotnet build "$top/PriviRex.csproj" -nologo -v q
. "$top/stubs/windows/setup.sh"
cd "$machine"
export SystemRoot='C:\Windows' windir='C:\Windows'
exec mono "$top/bin/Debug/net48/PriviRex.exe"
