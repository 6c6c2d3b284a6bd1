#!/usr/bin/env bash
# Part 003 (QuariRel): gcc builds the LibBarcodePay stand-ins during the build; the WeChat-pay
# relay stand-in (stubs/WxPayRelay/relay.py) is started on 127.0.0.1:18916 for the tests.
set -u
cd "$(dirname "$0")/../.."
command -v gcc >/dev/null || apt-get install -y -qq gcc >/dev/null || exit 1
command -v python3 >/dev/null || apt-get install -y -qq python3 >/dev/null || exit 1
up() { python3 -c 'import socket; socket.create_connection(("127.0.0.1", 18916), 1)' 2>/dev/null; }
up && exit 0
nohup setsid python3 stubs/WxPayRelay/relay.py >/tmp/wxpay-relay.log 2>&1 </dev/null &
for i in $(seq 1 50); do
  up && exit 0
  sleep 0.2
done
echo "the relay stand-in did not start"; cat /tmp/wxpay-relay.log
exit 1
