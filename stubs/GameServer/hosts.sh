#!/usr/bin/env bash
# Plain stand-in for the game server: points the host names the program uses (004_BelsaVo/src/SocketBase.cs,
# 004_BelsaVo/src/SuData.cs, the start-up ping in 001_BelsaVo/src/Gbl.cs) at 127.0.0.1, adding each to
# /etc/hosts only when it is missing. Needs write access to /etc/hosts.
set -euo pipefail
for h in server-main.example server-test.example server01.service.example server04.service.example server03.example; do
  grep -Eq "^[[:space:]]*127\.0\.0\.1([[:space:]].*)?[[:space:]]$h([[:space:]]|$)" /etc/hosts || echo "127.0.0.1 $h" >> /etc/hosts
done
