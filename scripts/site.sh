#!/usr/bin/env bash
# Hosts 006_SoftWareWeb on 127.0.0.1: the catalogue API stand-in (stubs/CatalogueApi), fastcgi-mono-server4
# and nginx (own conf, pid, logs and temp paths under 006_SoftWareWeb/obj/site). Builds first if needed.
#   scripts/site.sh start   start all three, say the address
#   scripts/site.sh stop    stop everything started here, by PID
#   scripts/site.sh night   also start a second copy of the site (own App_Data) under faketime at 03:00, where
#                           the grabber runs (it runs only at hours 0-6); nginx serves it on SITE_NIGHT_PORT
# SITE_DAY_CLOCK (e.g. 12:00:00, set by scripts/test.sh) runs the first copy with its clock at that hour of the day,
# so that the tests' rows are not grabbed over when they run at night; only the night copy grabs then.
# Like IIS, nginx refuses the folders that hold no page content (App_Data, bin, obj, src).
set -uo pipefail
cd "$(dirname "$0")/.."
ROOT=$PWD
SITE=$ROOT/006_SoftWareWeb
RUN=$SITE/obj/site
PORT=${SITE_PORT:-8080}; NIGHT_PORT=${SITE_NIGHT_PORT:-8081}
FCGI=${SITE_FCGI_PORT:-9000}; NIGHT_FCGI=${SITE_NIGHT_FCGI_PORT:-9001}
API_EXE=$ROOT/stubs/CatalogueApi/bin/Release/CatalogueApi.exe
export MONO_IOMAP=all

wait_port() { for _ in $(seq 1 100); do (exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null && return 0; sleep 0.2; done; echo "port $1 did not open"; return 1; }
# first request starts the application (Application_Start, schema on first use)
warm() { for _ in $(seq 1 60); do curl -s -o /dev/null -m 60 "http://127.0.0.1:$1/" && return 0; sleep 1; done; echo "site on $1 does not answer"; return 1; }

build() {
  [ -f "$SITE/bin/SoftWareWeb.dll" ] || dotnet build "$SITE/SoftWareWeb.csproj" -c Release -nologo -v q || exit 1
  [ -f "$API_EXE" ] || dotnet build "$ROOT/stubs/CatalogueApi/CatalogueApi.csproj" -c Release -nologo -v q || exit 1
  mkdir -p "$SITE/App_Data"
}

fcgi() { # name appdir port [prefix...]
  local name=$1 dir=$2 port=$3; shift 3
  nohup setsid "$@" fastcgi-mono-server4 --applications=/:"$dir" --socket=tcp:127.0.0.1:"$port" >"$RUN/$name.log" 2>&1 &
  echo $! >"$RUN/$name.pid"
}

start() {
  [ -f "$RUN/nginx.pid" ] && kill -0 "$(cat "$RUN/nginx.pid")" 2>/dev/null && { echo "already running: http://127.0.0.1:$PORT/"; return 0; }
  build
  mkdir -p "$RUN/tmp" && cd "$RUN"   # servers run from here: mono's crash reports and such stay out of the tree
  local FCGI_PARAMS='fastcgi_param SCRIPT_NAME $uri; fastcgi_param PATH_INFO ""; fastcgi_param SCRIPT_FILENAME $document_root$uri;'
  local HIDDEN='location ~* ^/(App_Data|bin|obj|src)(/|$) { return 404; }'
  nohup setsid mono "$API_EXE" "${CATALOGUE_PORT:-8091}" "$ROOT/stubs/CatalogueApi/data" >"$RUN/catalogue.log" 2>&1 &
  echo $! >"$RUN/catalogue.pid"
  local clock=()
  [ -n "${SITE_DAY_CLOCK:-}" ] && clock=(faketime -f "@$(date +%F) $SITE_DAY_CLOCK")
  fcgi fastcgi "$SITE" "$FCGI" "${clock[@]}"
  cat >"$RUN/nginx.conf" <<CONF
user root;
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 512; }
http {
  access_log $RUN/nginx-access.log;
  client_body_temp_path $RUN/tmp/body; proxy_temp_path $RUN/tmp/proxy; fastcgi_temp_path $RUN/tmp/fastcgi;
  uwsgi_temp_path $RUN/tmp/uwsgi; scgi_temp_path $RUN/tmp/scgi;
  server { listen 127.0.0.1:$PORT; root $SITE; $HIDDEN location / { include /etc/nginx/fastcgi_params; $FCGI_PARAMS fastcgi_pass 127.0.0.1:$FCGI; } }
  server { listen 127.0.0.1:$NIGHT_PORT; root $RUN/night; $HIDDEN location / { include /etc/nginx/fastcgi_params; $FCGI_PARAMS fastcgi_pass 127.0.0.1:$NIGHT_FCGI; } }
}
CONF
  nginx -c "$RUN/nginx.conf" -p "$RUN" -e "$RUN/nginx-error.log" || { stop; exit 1; }
  wait_port "${CATALOGUE_PORT:-8091}" && wait_port "$FCGI" && warm "$PORT" || { stop; exit 1; }
  echo "SoftWareWeb: http://127.0.0.1:$PORT/"
}

night() {
  [ -f "$RUN/nginx.pid" ] || start || exit 1
  local dir=$RUN/night
  [ -f "$RUN/fastcgi-night.pid" ] && kill -- "-$(cat "$RUN/fastcgi-night.pid")" 2>/dev/null && sleep 1
  rm -rf "$dir" && mkdir -p "$dir/App_Data" && cd "$RUN"
  cp -r "$SITE/bin" "$SITE/Views" "$SITE/soft_files" "$SITE/Global.asax" "$SITE/Web.config" "$dir/"
  sed -i "s#\(key=\"CatalogueApiHost\" value=\"http://127.0.0.1:\)[0-9]*#\1${CATALOGUE_PORT:-8091}#" "$dir/Web.config"
  fcgi fastcgi-night "$dir" "$NIGHT_FCGI" faketime -f "@$(date +%F) 03:00:00"
  wait_port "$NIGHT_FCGI" && warm "$NIGHT_PORT" || exit 1
  echo "SoftWareWeb at 03:00 (grabber on): http://127.0.0.1:$NIGHT_PORT/ (database $dir/App_Data)"
}

stop() {
  for f in "$RUN"/nginx.pid "$RUN"/fastcgi-night.pid "$RUN"/fastcgi.pid "$RUN"/catalogue.pid; do
    [ -f "$f" ] || continue
    # each server was started in its own process group (setsid): the group also holds faketime's child
    if [ "$f" = "$RUN/nginx.pid" ]; then kill "$(cat "$f")"; else kill -- "-$(cat "$f")"; fi 2>/dev/null; rm -f "$f"
  done
  echo "SoftWareWeb stopped"
}

case "${1:-}" in
  start) start ;;
  stop) stop ;;
  night) night ;;
  *) echo "usage: $0 start|stop|night"; exit 2 ;;
esac
