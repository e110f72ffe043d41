#!/usr/bin/env bash
# Starts the site on loopback: MariaDB with the schema, Mono's FastCGI server for the site root
# and nginx in front. Settings: the ports and the folder below; web.config's connection string
# points at DB_PORT.
set -e
cd "$(dirname "$0")"
ROOT=$PWD
RUN=${RUN:-/var/tmp/ejinvoice}
WEB_PORT=${WEB_PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
DB_PORT=${DB_PORT:-3307}
mkdir -p "$RUN"
# the processes of an earlier start stop first
for pid in $(cat "$RUN/pids" 2>/dev/null); do
    kill $pid 2>/dev/null && while kill -0 $pid 2>/dev/null; do sleep 1; done
done
[ -d "$RUN/db" ] || mariadb-install-db --user=root --datadir="$RUN/db" >"$RUN/db.log" 2>&1
mariadbd --user=root --datadir="$RUN/db" --socket="$RUN/db.sock" --port=$DB_PORT \
    --bind-address=127.0.0.1 --skip-name-resolve >>"$RUN/db.log" 2>&1 &
db_pid=$!
until mariadb -S "$RUN/db.sock" -e '' 2>/dev/null; do sleep 1; done
mariadb -S "$RUN/db.sock" -e "CREATE DATABASE IF NOT EXISTS pos CHARACTER SET utf8mb4;
    CREATE USER IF NOT EXISTS pos@'127.0.0.1' IDENTIFIED BY 'pos'; GRANT ALL ON pos.* TO pos@'127.0.0.1';"
mariadb -S "$RUN/db.sock" pos <db/schema.sql
fastcgi-mono-server4 /applications=/:"$ROOT" /socket=tcp:127.0.0.1:$FCGI_PORT >"$RUN/fastcgi.log" 2>&1 &
fastcgi_pid=$!
cat >"$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx.log;
events {}
http {
    access_log off;
    server {
        listen 127.0.0.1:$WEB_PORT;
        root $ROOT;
        location / {
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
nginx -c "$RUN/nginx.conf" -p "$RUN"
echo $db_pid $fastcgi_pid $(cat "$RUN/nginx.pid") >"$RUN/pids"
while [ "$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$WEB_PORT/")" = 502 ]; do sleep 1; done
echo "Open http://127.0.0.1:$WEB_PORT/src/EjInvoiceFull.aspx?tranID=..&comid=..&fulltaxID=.."
