#!/bin/bash
# Builds OnlineMenu and serves it at http://127.0.0.1:8080 (nginx + Mono's FastCGI server, PostgreSQL).
# ./site.sh: stays in the foreground until Ctrl-C.  ./site.sh test: on an emptied database, runs the tests.
set -e
cd "$(dirname "$0")"
app=$PWD/src/OnlineMenu
packages="mono-complete mono-fastcgi-server4 nginx-light postgresql"
if ! dpkg -s $packages >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $packages
fi
dotnet build src/OnlineMenu
service postgresql start
sql() { su postgres -c "psql -tAc \"$1\""; }
[ "$(sql "select 1 from pg_roles where rolname='onlinemenu'")" ] || sql "create role onlinemenu login password 'onlinemenu'"
if [ "$1" = test ]; then
    sql "drop database if exists onlinemenu"
    rm -f "$app"/Content/UploadedImg/img_*
fi
[ "$(sql "select 1 from pg_database where datname='onlinemenu'")" ] || sql "create database onlinemenu owner onlinemenu"
run=$(mktemp -d)
cat > "$run/nginx.conf" <<CONF
daemon off; pid $run/nginx.pid; error_log $run/error.log;
events {}
http {
    access_log off; client_max_body_size 20m;
    server {
        listen 127.0.0.1:8080;
        location / {
            root $app; fastcgi_pass 127.0.0.1:9000; include /etc/nginx/fastcgi_params; fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
trap 'kill $(jobs -p) 2>/dev/null' EXIT
fastcgi-mono-server4 /applications=/:"$app"/ /socket=tcp:127.0.0.1:9000 &
nginx -c "$run/nginx.conf" &
if [ "$1" = test ]; then
    for i in $(seq 120); do curl -sf -o /dev/null http://127.0.0.1:8080/ && break; sleep 1; done
    dotnet test tests
else
    wait
fi
