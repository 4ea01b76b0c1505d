#!/usr/bin/env bash
# Builds AutoCare and starts it on 127.0.0.1: the SQLite database (made from App_Data/schema.sql when missing),
# the SMTP stand-in (aiosmtpd, mails land in .run/mail/new), fastcgi-mono-server4 and nginx in front of it.
set -e
cd "$(dirname "$0")"
ROOT=$PWD; WEB=$ROOT/src/NordaVex.MvcWeb; RUN=$ROOT/.run; PORT=${PORT:-8080}; FCGI=${FCGI:-9000}
dotnet build -nologo -v q "$WEB" >"$ROOT/build.log" 2>&1 || { tail -20 "$ROOT/build.log"; exit 1; }
mkdir -p "$RUN"
kill $(cat "$RUN"/*.pid 2>/dev/null) 2>/dev/null || true
rm -f "$RUN"/*.pid
sleep 1
[ -f "$WEB/App_Data/AutoCare.db" ] || sqlite3 "$WEB/App_Data/AutoCare.db" < "$WEB/App_Data/schema.sql"
/usr/bin/python3 -m aiosmtpd -n -l 127.0.0.1:2525 -c aiosmtpd.handlers.Mailbox "$RUN/mail" >"$RUN/smtp.log" 2>&1 &
echo $! > "$RUN/smtp.pid"
fastcgi-mono-server4 /applications=/:"$WEB" /socket=tcp:127.0.0.1:$FCGI </dev/null >"$RUN/fastcgi.log" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
sed -e "s#@RUN@#$RUN#g; s#@WEB@#$WEB#g; s#@PORT@#$PORT#g; s#@FCGI@#$FCGI#g" nginx.conf > "$RUN/nginx.conf"
nginx -c "$RUN/nginx.conf"
for i in $(seq 60); do
    curl -sf -o /dev/null "http://127.0.0.1:$PORT/" && { echo "AutoCare: http://127.0.0.1:$PORT/"; exit 0; }
    sleep 2
done
tail -30 "$RUN/fastcgi.log"
exit 1
