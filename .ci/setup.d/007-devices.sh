#!/usr/bin/env bash
# Part 007: builds the device stand-ins (card reader driver, bank terminal library) and installs
# them where Mono's DllImport finds them.
set -e
cd "$(dirname "$0")/../.."
command -v gcc >/dev/null || apt-get install -y -qq gcc libc6-dev >/dev/null
gcc -shared -fPIC -O2 -o /usr/local/lib/libKzmwrf32.so stubs/CardReader/kzmwrf32.c
gcc -shared -fPIC -O2 -o /usr/local/lib/libsPosDll.so stubs/BankTerminal/sposdll.c
ldconfig
