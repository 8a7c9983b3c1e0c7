#!/usr/bin/env bash
# Starts the STAND-IN monitoring server (server.py beside this file) in the background:
# makes a CA and a certificate for localhost and www.monitoring-service.example with openssl,
# installs the CA into the system trust store and, through update-ca-certificates, Mono's;
# points www.monitoring-service.example at 127.0.0.1 in /etc/hosts; then serves HTTPS on 443
# and plain HTTP on 8080, on 127.0.0.1. Running it again is harmless. Needs root.
#   bash stubs/start.sh USER PASSWORD      (the one account that the stand-in accepts)
# Its process id goes to stubs/certs/server.pid, its output to stubs/certs/server.log.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
user=${1:?usage: start.sh USER PASSWORD}
password=${2:?usage: start.sh USER PASSWORD}
certs=$here/certs
mkdir -p "$certs"
cd "$certs"
if [ ! -f server.pem ]; then
  # A CA's own name each time: Mono's trust store files CAs by name and keeps the first.
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=DemoApp stand-in CA $(date +%s%N)" \
    -keyout ca.key -out ca.pem 2>/dev/null
  openssl req -newkey rsa:2048 -nodes -subj "/CN=www.monitoring-service.example" \
    -keyout server.key -out server.csr 2>/dev/null
  printf 'subjectAltName=DNS:localhost,DNS:www.monitoring-service.example,IP:127.0.0.1\n' > san.ext
  openssl x509 -req -in server.csr -CA ca.pem -CAkey ca.key -CAcreateserial -days 3650 \
    -extfile san.ext -out server.pem 2>/dev/null
fi
if ! cmp -s ca.pem /usr/local/share/ca-certificates/demoapp-stand-in-ca.crt; then
  cp ca.pem /usr/local/share/ca-certificates/demoapp-stand-in-ca.crt
  update-ca-certificates >/dev/null 2>&1
fi
grep -q 'www.monitoring-service.example' /etc/hosts || echo '127.0.0.1 www.monitoring-service.example' >> /etc/hosts
if [ -f server.pid ] && kill -0 "$(cat server.pid)" 2>/dev/null; then
  kill "$(cat server.pid)"; sleep 1
fi
nohup python3 "$here/server.py" --user "$user" --password "$password" \
  --cert server.pem --key server.key > server.log 2>&1 &
echo $! > server.pid
for _ in $(seq 50); do
  curl -sf https://www.monitoring-service.example/ >/dev/null 2>&1 && break
  sleep 0.2
done
curl -sf https://www.monitoring-service.example/ >/dev/null && echo "stand-in server running (pid $(cat server.pid)), account $user"
