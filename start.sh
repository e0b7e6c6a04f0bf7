#!/usr/bin/env bash
# Starts WelvaNex on this machine: the SQL Server stand-in (the schema goes into a new database),
# the site under fastcgi-mono-server4, and nginx in front of it on 127.0.0.1. Builds first when
# the site has not been built. Settings: WELVANEX_PORT (the site's port, 8085), WELVANEX_DATA
# (database, uploaded courses, logs and process ids: var/). The stand-in's port, 14330, is the one that
# web.config's ConnectionString names.
set -euo pipefail
cd "$(dirname "$0")"
here=$(pwd)
port=${WELVANEX_PORT:-8085}
data=$(mkdir -p "${WELVANEX_DATA:-var}" && cd "${WELVANEX_DATA:-var}" && pwd)
[ -f WelvaNex/src/bin/WelvaNex.dll ] || ./build.sh
# Uploaded courses are kept beside the database that names them.
mkdir -p "$data/Content"
rm -rf WelvaNex/src/WelvaNex/Content
ln -s "$data/Content" WelvaNex/src/WelvaNex/Content

wait_for() { # port, seconds
  for _ in $(seq "$2"); do (echo > "/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0; sleep 1; done
  echo "nothing answers on port $1; see $data/*.log" >&2; return 1
}

dotnet stubs/SqlServer/bin/Debug/SqlServer.dll 14330 "$data/WelvaNex.db" WelvaNex/database/WelvaNex.sql > "$data/sqlserver.log" 2>&1 &
echo $! > "$data/sqlserver.pid"
wait_for 14330 60

PATH="$here/stubs:$PATH" MONO_IOMAP=all fastcgi-mono-server4 --applications=/:"$here/WelvaNex/src" \
  --socket=tcp:127.0.0.1:$((port + 1000)) > "$data/fastcgi.log" 2>&1 &
echo $! > "$data/fastcgi.pid"
wait_for $((port + 1000)) 60

mkdir -p "$data/nginx"
cat > "$data/nginx.conf" <<CONF
worker_processes 1;
pid $data/nginx.pid;
error_log $data/nginx-error.log;
events {}
http {
  access_log off;
  client_max_body_size 100m;
  client_body_temp_path $data/nginx;
  fastcgi_temp_path $data/nginx;
  proxy_temp_path $data/nginx;
  uwsgi_temp_path $data/nginx;
  scgi_temp_path $data/nginx;
  server {
    listen 127.0.0.1:$port;
    root $here/WelvaNex/src;
    # Mono's forms authentication sends a sign-in without ReturnUrl to /index.aspx, not defaultUrl.
    location ~ ^/(index\.aspx)?\$ { return 302 /WelvaNex/Default.aspx; }
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$((port + 1000));
    }
  }
}
CONF
nginx -c "$data/nginx.conf" -p "$data"
wait_for "$port" 30
echo "WelvaNex is at http://127.0.0.1:$port/WelvaNex/Default.aspx"
