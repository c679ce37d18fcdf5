#!/usr/bin/env bash
# Builds framework.web.logistica and serves it with fastcgi-mono-server4 behind nginx on 127.0.0.1.
# bash run.sh: serves in the foreground; bash run.sh test: serves in the background, runs the tests, stops both.
set -eu
cd "$(dirname "$0")"
web=$PWD/src/framework.web.logistica
port=${PORT:-8080}
tmp=$(mktemp -d)
dotnet build "$web" -nologo -v q
cat > "$tmp/nginx.conf" <<CONF
pid $tmp/nginx.pid;
error_log $tmp/error.log;
events {}
http {
    access_log $tmp/access.log;
    server {
        listen 127.0.0.1:$port;
        root $web;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
fastcgi-mono-server4 /applications=/:"$web" /socket=tcp:127.0.0.1:9000 > "$tmp/mono.log" 2>&1 &
mono=$!
trap 'kill $mono 2>/dev/null; [ -f "$tmp/nginx.pid" ] && kill "$(cat "$tmp/nginx.pid")" 2>/dev/null; true' EXIT
if [ "${1:-}" != test ]; then
    echo "http://127.0.0.1:$port/Reportes/Reportes"
    nginx -c "$tmp/nginx.conf" -g 'daemon off;'
    exit
fi
nginx -c "$tmp/nginx.conf"
for i in $(seq 120); do
    curl -sf -o /dev/null "http://127.0.0.1:$port/Login/Index" && break
    sleep 1
done
LOGISTICA_URL="http://127.0.0.1:$port/" dotnet test tests/framework.web.logistica.Tests
