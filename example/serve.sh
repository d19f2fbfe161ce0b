#!/usr/bin/env bash
# Starts the example site on http://127.0.0.1:PORT/ (default 8080): the Viddler stand-in on 127.0.0.1:8790
# (user demo, password secret), fastcgi-mono-server4 on 127.0.0.1:9000 and nginx in front of it.
# Build first (dotnet build Telerik.Libraries.sln). Stop with Ctrl-C.
set -euo pipefail
port="${1:-8080}"
here="$(cd "$(dirname "$0")" && pwd)"
top="$(dirname "$here")"
run="$(mktemp -d)"
mkdir -p "$here/App_Data" "$here/Images" "$here/Files"
mono "$top/stubs/ViddlerApi/bin/Debug/net48/ViddlerApi.exe" http://127.0.0.1:8790/ example-key demo:secret > "$run/viddler.log" 2>&1 &
pids=$!
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$here" /socket=tcp:127.0.0.1:9000 > "$run/fastcgi.log" 2>&1 &
pids="$pids $!"
cat > "$run/nginx.conf" <<CONF
daemon off;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
  access_log $run/nginx-access.log;
  client_max_body_size 100m;
  client_body_temp_path $run;
  fastcgi_temp_path $run;
  server {
    listen 127.0.0.1:$port;
    root $here;
    charset utf-8;
    index default.aspx;
    location / {
      fastcgi_index default.aspx;
      fastcgi_pass 127.0.0.1:9000;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
    }
  }
}
CONF
nginx -c "$run/nginx.conf" &
pids="$pids $!"
trap 'kill $pids 2>/dev/null; rm -rf "$run"' EXIT INT TERM
echo "Serving http://127.0.0.1:$port/ (logs in $run)"
wait
