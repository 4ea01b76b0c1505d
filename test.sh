#!/usr/bin/env bash
# Builds AutoCare, starts it on a fresh database and mailbox, and runs the tests against the running site.
set -e
cd "$(dirname "$0")"
rm -rf src/NordaVex.MvcWeb/App_Data/AutoCare.db .run/mail
./start.sh
dotnet test tests -nologo "$@"
