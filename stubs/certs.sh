#!/usr/bin/env bash
# Makes the stand-ins' keys (once; delete the files to make new ones):
#  - stubs/token/token.p12: stands in for the doctor's e-signature smart card. A PKCS#12 file with a
#    self-signed signing certificate; its password is the token PIN (1234). Made with -legacy
#    encryption, which Mono can read.
#  - stubs/tls/sgk.crt and sgk.key: the TLS certificate of the SGK stand-in (127.0.0.1), trusted by
#    this machine (system store, and Mono's through Debian's update-ca-certificates hook). Mono does
#    not match IP addresses in a certificate, hence the DNS:127.0.0.1 entry.
set -eu
cd "$(dirname "$0")"
if [ ! -f token/token.p12 ]; then
  mkdir -p token
  tmp=$(mktemp -d)
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -keyout "$tmp/key.pem" -out "$tmp/cert.pem" \
    -subj "/CN=Test Doktor/serialNumber=10000000146" -addext "keyUsage=digitalSignature,nonRepudiation" 2>/dev/null
  openssl pkcs12 -export -legacy -in "$tmp/cert.pem" -inkey "$tmp/key.pem" -out token/token.p12 -passout pass:1234
  rm -rf "$tmp"
fi
if [ ! -f tls/sgk.crt ]; then
  mkdir -p tls
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -keyout tls/sgk.key -out tls/sgk.crt \
    -subj "/CN=127.0.0.1" -addext "subjectAltName=DNS:127.0.0.1,IP:127.0.0.1,DNS:localhost" 2>/dev/null
fi
trusted=/usr/local/share/ca-certificates/backend-sgk-standin.crt
if ! cmp -s tls/sgk.crt $trusted; then
  # An older one goes first: Mono's store names certificates by subject, and keeps the old one else.
  if [ -f $trusted ]; then rm $trusted; update-ca-certificates >/dev/null; fi
  cp tls/sgk.crt $trusted
  update-ca-certificates >/dev/null
fi
