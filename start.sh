#!/usr/bin/env bash
# Starts the screen under ASP.NET: builds src/, creates src/App_Data/ixlelin.db from db/ when it is
# missing, then runs fastcgi-mono-server4 and nginx on 127.0.0.1 only. Ctrl+C stops both.
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
dotnet build src -v q -nologo
mkdir -p src/App_Data run
if [ ! -f src/App_Data/ixlelin.db ]; then
	cat db/schema.sql db/seed.sql | sqlite3 src/App_Data/ixlelin.db
fi
cat > run/nginx.conf <<CONF
daemon off;
pid $ROOT/run/nginx.pid;
error_log $ROOT/run/nginx-error.log;
events {}
http {
	access_log off;
	client_body_temp_path $ROOT/run/body;
	fastcgi_temp_path $ROOT/run/fastcgi;
	server {
		listen 127.0.0.1:$PORT;
		root $ROOT/src;
		location / {
			fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
			include /etc/nginx/fastcgi_params;
			fastcgi_param PATH_INFO "";
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
		}
	}
}
CONF
fastcgi-mono-server4 /applications=/:"$ROOT/src" /socket=tcp:127.0.0.1:$FASTCGI_PORT &
trap 'kill $! 2>/dev/null' EXIT
echo "Open http://127.0.0.1:$PORT/UID02206A.aspx?ZZLiveBlock=LB-ADMIN"
nginx -c "$ROOT/run/nginx.conf"
