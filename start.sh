#!/usr/bin/env bash
# Inmobiliario's start: PostgreSQL, the database, the build, and the site
# (fastcgi-mono-server4 behind nginx) at http://127.0.0.1:8080/.
#   ./start.sh        start the site (restarts it when it runs)
#   ./start.sh stop   stop the site
#   ./start.sh db     load db/ again into the database
set -e
root=$(cd "$(dirname "$0")" && pwd)
web=$root/src/Inmobiliario
run=/tmp/inmobiliario
mkdir -p "$run"

stop() {
    for name in nginx mono; do
        if [ -f "$run/$name.pid" ]; then
            kill "$(cat "$run/$name.pid")" 2>/dev/null || true
            rm -f "$run/$name.pid"
        fi
    done
}

database() {
    service postgresql start >/dev/null
    until su postgres -c "pg_isready -q"; do sleep 1; done
    psql_postgres() { su postgres -c "psql -v ON_ERROR_STOP=1 -qtA $*"; }
    if [ -z "$(psql_postgres "-c \"select 1 from pg_roles where rolname='inmobiliario'\"")" ]; then
        psql_postgres "-c \"create role inmobiliario login password 'inmobiliario'\""
    fi
    if [ -z "$(psql_postgres "-c \"select 1 from pg_database where datname='inmobiliario'\"")" ]; then
        psql_postgres "-c \"create database inmobiliario owner inmobiliario\""
        load=1
    fi
    if [ -n "$load" ] && [ -d "$root/db" ]; then
        for f in "$root"/db/*.sql; do
            PGPASSWORD=inmobiliario PGOPTIONS=--client-min-messages=warning psql -h 127.0.0.1 -U inmobiliario -d inmobiliario -v ON_ERROR_STOP=1 -q -f "$f" >/dev/null
        done
    fi
}

case "${1:-start}" in
    stop)
        stop
        exit 0 ;;
    db)
        load=1
        database
        exit 0 ;;
esac

stop
database
dotnet build "$web/Inmobiliario.csproj" -nologo -v q >"$run/build.log" || { cat "$run/build.log"; exit 1; }
mkdir -p "$web/Fotos" "$web/FotosTerreno" "$web/FotosOficina" "$web/FotosLocal"

cat >"$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { }
http {
    access_log off;
    client_body_temp_path $run;
    fastcgi_temp_path $run;
    server {
        listen 127.0.0.1:8080;
        root $web;
        index Default.aspx;
        client_max_body_size 4m;
        charset utf-8;
        location / {
            fastcgi_pass 127.0.0.1:9000;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
CONF
setsid fastcgi-mono-server4 /applications=/:"$web"/ /socket=tcp:127.0.0.1:9000 \
    </dev/null >"$run/mono.log" 2>&1 &
echo $! >"$run/mono.pid"
nginx -c "$run/nginx.conf" </dev/null >"$run/nginx.log" 2>&1

for i in $(seq 1 120); do
    if curl -sf -o /dev/null http://127.0.0.1:8080/Default.aspx; then
        echo "Inmobiliario: http://127.0.0.1:8080/"
        exit 0
    fi
    sleep 1
done
echo "the site did not answer; see $run/mono.log" >&2
exit 1
