#!/usr/bin/env bash
# The start: the build, then the promotion service stand-in on 127.0.0.1, and the game (example/) with http_proxy pointing at it.
# Usage: ./start.sh [--data DIR] [--seed N]   (typed commands on standard input; see README.md)
cd "$(dirname "$0")"
dotnet build example/Example.csproj -v q --nologo >&2 || exit 1
port=${PROMOTION_PORT:-8931}
python3 stubs/PromotionServer/server.py "$port" 2>/dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
http_proxy=http://127.0.0.1:$port dotnet run --no-build --project example/Example.csproj -- "$@"
