#!/bin/sh
# For the stand-in of the telephony server's web services (IcsServer): makes a CA and a server certificate for
# 127.0.0.1/localhost signed by it, in cert/ beside this script (kept if there already), and adds the CA to this
# machine's trust store and to Mono's, so the client trusts the stand-in's https as it is. Run as root.
set -e
cd "$(dirname "$0")"
mkdir -p cert
cd cert
if [ ! -f server.pvk ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=IcsServer stand-in CA" -keyout ca.key -out ca.crt
    openssl req -newkey rsa:2048 -nodes -subj "/CN=127.0.0.1" -keyout server.key -out server.csr
    # Mono's TLS check matches an address against the DNS names only, so 127.0.0.1 stands there too.
    printf 'subjectAltName=IP:127.0.0.1,DNS:127.0.0.1,DNS:localhost\nextendedKeyUsage=serverAuth\n' > server.ext
    openssl x509 -req -in server.csr -CA ca.crt -CAkey ca.key -CAcreateserial -days 3650 -extfile server.ext -out server.crt
    # What Mono's HttpListener reads: the certificate in DER, the key as an unencrypted PVK.
    openssl x509 -in server.crt -outform DER -out server.cer
    openssl rsa -in server.key -outform PVK -pvk-none -out server.pvk
fi
cp ca.crt /usr/local/share/ca-certificates/ics-stand-in-ca.crt
update-ca-certificates
cert-sync /etc/ssl/certs/ca-certificates.crt
