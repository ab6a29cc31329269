#!/usr/bin/env bash
# Runs the tests under Xvfb, with the stand-in download site up and stubs/ first on PATH.
cd "$(dirname "$0")"
python3 stubs/download-site.py & site=$!
for i in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/8080) 2>/dev/null && break; sleep 0.2; done
PATH=$PWD/stubs:$PATH timeout 600 xvfb-run -a dotnet test tests
status=$?
kill $site
exit $status
