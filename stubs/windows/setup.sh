#!/bin/bash
# Stand-in machine for the Windows host PriviRex drives: lays out the folder $machine (PRIVIREX_MACHINE,
# else /var/lib/privirex) with the drive "C:/" inside it, puts the stand-in Windows programs of this
# folder where PriviRex runs them, links /Windows and "/Program Files (x86)" to the drive's folders,
# and starts CUPS, the print system that stands in for the spooler. Run as root.
set -e
stubs=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
machine=${PRIVIREX_MACHINE:-/var/lib/privirex}
C="$machine/C:"
mkdir -p "$C/Windows/system32/Printing_Admin_Scripts/en-US" "$C/Windows/Sysnative" "$C/Windows/inf" \
    "$C/Program Files (x86)/BluPrints/PelreLorPrinterSetup" "$machine/ports"
ln -sfn system32 "$C/Windows/System32"
for f in cmd.exe rundll32.exe pnputil.exe cscript.exe; do
    ln -sf "$stubs/$f" "$C/Windows/system32/$f"
done
ln -sf "$stubs/cmd.exe" "$C/Windows/Sysnative/cmd.exe"
ln -sf "$stubs/Prnport.vbs" "$C/Windows/system32/Printing_Admin_Scripts/en-US/Prnport.vbs"
ln -sf "$stubs/Windows-Driver-3_2inch.exe" "$C/Program Files (x86)/BluPrints/PelreLorPrinterSetup/"
[ -e "$machine/bluetooth-devices.txt" ] || cp "$stubs/../InTheHand.Net/devices.txt" "$machine/bluetooth-devices.txt"
ln -sfn "$C/Windows" /Windows
ln -sfn "$C/Program Files (x86)" "/Program Files (x86)"
grep -q '^FileDevice Yes' /etc/cups/cups-files.conf || echo 'FileDevice Yes' >> /etc/cups/cups-files.conf
pgrep -x cupsd >/dev/null || cupsd
