#!/usr/bin/env bash
# Stand-in for a Dortatro device, the scan tool that shows up as a drive: makes a small ext2 image
# holding system.bin (100 bytes: the 12 serial bytes at offset 6, the 16-bit sum of the first 98
# bytes at 98-99) and the DATA folder, and loop-mounts it at /media/SOLUS, the volume label that
# the shipped device list names (Mono reports a mount's path as its label). Needs root.
# Usage: mount.sh [serial as 24 hex digits]; `umount /media/SOLUS` unplugs it.
set -euo pipefail
serial=${1:-0123456789ABCDEF01234567}
img=/tmp/SOLUS.img
mnt=/media/SOLUS
mkdir -p "$mnt"
dd if=/dev/zero of="$img" bs=1M count=4 status=none
mkfs.ext2 -q -F "$img"
mount -o loop "$img" "$mnt"
mkdir -p "$mnt/DATA"
python3 - "$mnt/system.bin" "$serial" <<'PY'
import struct, sys
data = bytearray(98)
data[6:18] = bytes.fromhex(sys.argv[2])
open(sys.argv[1], 'wb').write(bytes(data) + struct.pack('<h', sum(data)))
PY
