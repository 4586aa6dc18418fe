#!/usr/bin/env bash
# Makes the stand-ins' keys (once; delete the files to make new ones):
#  - stubs/token/token.p12: stands in for the doctor's e-signature smart card. A PKCS#12 file with a
#    self-signed signing certificate; its password is the token PIN (1234). Made with -legacy
#    encryption, which Mono can read.
set -eu
cd "$(dirname "$0")"
if [ ! -f token/token.p12 ]; then
  tmp=$(mktemp -d)
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -keyout "$tmp/key.pem" -out "$tmp/cert.pem" \
    -subj "/CN=Test Doktor/serialNumber=10000000146" -addext "keyUsage=digitalSignature,nonRepudiation" 2>/dev/null
  openssl pkcs12 -export -legacy -in "$tmp/cert.pem" -inkey "$tmp/key.pem" -out token/token.p12 -passout pass:1234
  rm -rf "$tmp"
fi
