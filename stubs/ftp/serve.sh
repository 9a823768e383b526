#!/bin/sh
# Stands in for the update and translation FTP server: serves the folder updates/ beside this script
# on 127.0.0.1 with Debian's python3-pyftpdlib, read only, as App.config's UpdatesBaseUri,
# UpdatesUserName and UpdatesPassword name it. Usage: serve.sh [port] (default 2121).
cd "$(dirname "$0")"
exec /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p "${1:-2121}" -u dlspro -P dlspro -d updates
