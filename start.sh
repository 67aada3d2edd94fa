#!/usr/bin/env bash
# The start: builds everything, starts the vocabulary server stand-in on 127.0.0.1 and runs the
# host, which reaches the server through http_proxy. Arguments go to the host (--prefs FILE).
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Vocab.slnx -nologo -v q > /dev/null
port=${VOCAB_PORT:-8082}
dotnet stubs/VocabServer/bin/Debug/net10.0/VocabServer.dll --port "$port" --store vocabserver-store.json > /dev/null &
server=$!
trap 'kill $server 2> /dev/null' EXIT
for i in $(seq 50); do (exec 3<> "/dev/tcp/127.0.0.1/$port") 2> /dev/null && break; sleep 0.1; done
http_proxy="http://127.0.0.1:$port" dotnet host/bin/Debug/net10.0/Host.dll "$@"
