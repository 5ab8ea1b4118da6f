#!/usr/bin/env bash
# Starts PostgreSQL, builds the site and serves it on http://127.0.0.1:8080 (fastcgi-mono-server4
# behind nginx), with the update server's stand-in on 127.0.0.1:8081. Waits until the first visit of
# Default.aspx has laid the schema. Logs: $RUN/site.log.
set -e
cd "$(dirname "$0")"
ROOT=$PWD
RUN=${RUN:-/tmp/mohaseb-run}
mkdir -p "$RUN"
# A server killed without its shutdown can leave the socket's lock naming a process that is not yet
# gone; when no server answers on the socket, that lock is stale.
pg_isready -q || pg_ctlcluster 15 main start ||
  { rm -f /var/run/postgresql/.s.PGSQL.5432.lock; pg_ctlcluster 15 main start; }
su postgres -c "psql -tAc \"select 1 from pg_roles where rolname='mohaseb'\"" | grep -q 1 ||
  su postgres -c "psql -c \"create role mohaseb login password 'mohaseb'\" -c \"create database mohaseb owner mohaseb\""
dotnet build site.csproj -nologo -v q
cat > "$RUN/nginx.conf" <<CONF
pid $RUN/nginx.pid;
error_log $RUN/nginx.err;
events {}
http {
  access_log off;
  client_body_temp_path $RUN/body; fastcgi_temp_path $RUN/fastcgi; proxy_temp_path $RUN/proxy;
  uwsgi_temp_path $RUN/uwsgi; scgi_temp_path $RUN/scgi;
  client_max_body_size 20m;
  server { listen 127.0.0.1:8080; root $ROOT/web;
    location / { fastcgi_pass 127.0.0.1:9000; include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO ""; fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name; } }
  server { listen 127.0.0.1:8081; root $ROOT/stubs/update_server; }
}
CONF
[ -f "$RUN/nginx.pid" ] && kill "$(cat "$RUN/nginx.pid")" 2>/dev/null && sleep 1
nginx -c "$RUN/nginx.conf"
[ -f "$RUN/site.pid" ] && kill "$(cat "$RUN/site.pid")" 2>/dev/null && sleep 1
nohup fastcgi-mono-server4 /applications=/:"$ROOT/web" /socket=tcp:127.0.0.1:9000 > "$RUN/site.log" 2>&1 &
echo $! > "$RUN/site.pid"
for i in $(seq 1 120); do
  curl -sf -o /dev/null http://127.0.0.1:8080/Default.aspx &&
  su postgres -c "psql -d mohaseb -tAc \"select 1 from account_tree limit 1\"" 2>/dev/null | grep -qx 1 && break
  sleep 2
done
echo "The site runs on http://127.0.0.1:8080/Default.aspx"
