#!/bin/bash
# Starts the site: creates the database from App_Data/schema.sql when it is missing, runs Mono's
# FastCGI server for the web root behind nginx on 127.0.0.1:$PORT (8080). nginx serves the generated
# *.html pages itself and hands everything else to Mono. ROOT may name another copy of the web root.
set -e
cd "$(dirname "$0")"
ROOT=$(realpath "${ROOT:-src}")
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-$((PORT + 1))}
[ -f "$ROOT/bin/SellSystem.dll" ] || dotnet build src/SellSystem.csproj
[ -f "$ROOT/App_Data/Magazine.db" ] || sqlite3 "$ROOT/App_Data/Magazine.db" < "$ROOT/App_Data/schema.sql"
RUN=$(mktemp -d)
cat > "$RUN/nginx.conf" <<CONF
user root;
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events {}
http {
	include /etc/nginx/mime.types;
	access_log off;
	client_body_temp_path $RUN/body;
	fastcgi_temp_path $RUN/fastcgi;
	server {
		listen 127.0.0.1:$PORT;
		root $ROOT;
		location ~ \.html\$ {
		}
		location ~* ^/(app_data|bin)/ {
			deny all;
		}
		location / {
			fastcgi_pass 127.0.0.1:$FCGI_PORT;
			include /etc/nginx/fastcgi_params;
			fastcgi_param PATH_INFO "";
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
		}
	}
}
CONF
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$RUN"' EXIT
MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$ROOT" /socket=tcp:127.0.0.1:$FCGI_PORT &
nginx -p "$RUN" -c "$RUN/nginx.conf" -g 'daemon off;' &
echo "http://127.0.0.1:$PORT/Admin_Login.aspx"
wait
