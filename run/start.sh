#!/usr/bin/env bash
# Builds the solution and starts K2_Server on http://127.0.0.1:8080 with the stand-ins it needs,
# in the background. Logs, pids and the EB database go to $K2_RUN (default /tmp/k2).
#   bash run/start.sh        start (stopping what an earlier start left running)
#   bash run/start.sh stop   stop
#   bash run/start.sh test   start, run the tests (dotnet test K2.slnx), stop
# K2_Server and the login manager stand-in are ASP.NET applications served by Mono's
# fastcgi-mono-server4 behind nginx (Debian's xsp4 4.2 does not start under Mono 6.8).
#   SQL Server stand-in      stubs/sqlserver      127.0.0.1:1433, a fresh database $K2_RUN/eb.db
#   login manager stand-in   stubs/loginmanager   http://127.0.0.1:8082/LoginManager/LoginManager.asmx
#   config service stand-in  stubs/configservice  http://www.config-service.example/service.xml (127.0.0.1:80)
#   SMTP server              aiosmtpd             127.0.0.1:2525, the mails it gets in $K2_RUN/smtp.log
set -eu
top=$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)
run=${K2_RUN:-/tmp/k2}

stop() {
    for pid in "$run"/*.pid; do
        [ -f "$pid" ] || continue
        kill "$(cat "$pid")" 2>/dev/null || true
        rm -f "$pid"
    done
}

background() { # name command...: runs the command in the background, its output in name.log
    local name=$1
    shift
    "$@" > "$run/$name.log" 2>&1 &
    echo $! > "$run/$name.pid"
}

listening() { # port: waits until 127.0.0.1:port accepts connections
    for _ in $(seq 120); do
        (echo > "/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
        sleep 0.5
    done
    echo "start: nothing listens on 127.0.0.1:$1, see $run/*.log" >&2
    return 1
}

case "${1:-}" in
    stop) stop; exit 0 ;;
esac

stop
mkdir -p "$run"
dotnet build "$top/K2.slnx" -nologo -v q
grep -q "www.config-service.example" /etc/hosts || echo "127.0.0.1 www.config-service.example" >> /etc/hosts
rm -f "$run/eb.db"
cat > "$run/nginx.conf" <<EOF
daemon off;
pid $run/nginx.master.pid;
error_log $run/nginx.error.log;
events {}
http {
    access_log off;
    client_body_temp_path $run/nginx.body;
    fastcgi_temp_path $run/nginx.fastcgi;
    server {
        listen 127.0.0.1:8080;
        root $top/K2_Server;
        location / {
            fastcgi_pass 127.0.0.1:9000;
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
    server {
        listen 127.0.0.1:8082;
        root $top/stubs/loginmanager;
        location / {
            fastcgi_pass 127.0.0.1:9001;
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
        }
    }
}
EOF
background sqlserver dotnet "$top/stubs/sqlserver/bin/SqlServerStub.dll" "$run/eb.db" 1433
background smtp /usr/bin/python3 -u -m aiosmtpd -n -l 127.0.0.1:2525
background configservice mono "$top/stubs/configservice/bin/ConfigService.exe" http://127.0.0.1:8080/RemoteConfig.asmx
background k2server fastcgi-mono-server4 /applications=/:"$top/K2_Server" /socket=tcp:127.0.0.1:9000
background loginmanager fastcgi-mono-server4 /applications=/:"$top/stubs/loginmanager" /socket=tcp:127.0.0.1:9001
background nginx nginx -c "$run/nginx.conf"
for port in 1433 2525 80 9000 9001 8080 8082; do
    listening $port
done
echo "K2_Server: http://127.0.0.1:8080/LocalConfig.asmx and http://127.0.0.1:8080/RemoteConfig.asmx (logs in $run)"

if [ "${1:-}" = test ]; then
    status=0
    dotnet test "$top/K2.slnx" --no-build || status=$?
    stop
    exit $status
fi
