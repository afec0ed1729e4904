#!/usr/bin/env bash
# Starts the bank stand-in and the store host example on 127.0.0.1:5000; the store reaches the
# bank through the bank's CONNECT front (HTTPS_PROXY) and trusts its CA (SSL_CERT_FILE).
set -e
cd "$(dirname "$0")/.."
dotnet build GestPay.slnx -v q -nologo
ca=${TMPDIR:-/tmp}/gestpay-stand-in-ca.pem
store=http://127.0.0.1:5000
rm -f "$ca"
dotnet stubs/GestPay/bin/Debug/net10.0/GestPay.dll --Bank:ShopLogin=GESPAY65987 --Bank:ApiKey=stand-in-api-key \
  --Bank:ProxyPort=5390 --Bank:CaFile="$ca" --Bank:ServerToServerUrl=$store/Plugins/PaymentGestPay/ServerToServer \
  --Bank:ReturnUrl=$store/Plugins/PaymentGestPay/ServerToClient &
bank=$!
trap 'kill $bank 2>/dev/null' EXIT
while [ ! -s "$ca" ]; do kill -0 $bank || exit 1; sleep 0.2; done
HTTPS_PROXY=http://127.0.0.1:5390 NO_PROXY=localhost,127.0.0.1 SSL_CERT_FILE="$ca" \
  dotnet stubs/Host/bin/Debug/net10.0/Host.dll --urls $store
