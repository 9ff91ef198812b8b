#!/usr/bin/env bash
# Starts or stops the module's web stack on 127.0.0.1:PORT (default 8080): the SMTP stand-in
# (aiosmtpd on 127.0.0.1:2525, received mail in run/mail.log), fastcgi-mono-server4 serving src/,
# and nginx in front of it. Pids go to run/*.pid; "stop" ends what "start" started.
# usage: scripts/server.sh start [PORT] | stop
set -euo pipefail
top=$(cd "$(dirname "$0")/.." && pwd)
run="$top/run"
port="${2:-8080}"
fcgi=$((port + 1000))

stop() {
    for name in nginx fastcgi smtpd; do
        if [ -f "$run/$name.pid" ]; then
            kill "$(cat "$run/$name.pid")" 2>/dev/null || true
            rm -f "$run/$name.pid"
        fi
    done
}

case "${1:-}" in
start)
    stop
    mkdir -p "$run"
    sed -e "s#@RUN@#$run#g" -e "s#@ROOT@#$top/src#g" -e "s#@PORT@#$port#g" -e "s#@FCGI@#$fcgi#g" \
        "$top/conf/nginx.conf" > "$run/nginx.conf"
    /usr/bin/python3 -u -m aiosmtpd -n -l 127.0.0.1:2525 >> "$run/mail.log" 2>&1 &
    echo $! > "$run/smtpd.pid"
    LD_LIBRARY_PATH="$top/src/bin" fastcgi-mono-server4 "/applications=/:$top/src/" "/socket=tcp:127.0.0.1:$fcgi" \
        > "$run/fastcgi.log" 2>&1 &
    echo $! > "$run/fastcgi.pid"
    nginx -p "$run" -c "$run/nginx.conf" -e "$run/nginx-error.log" &
    echo $! > "$run/nginx.pid"
    # The first request starts the application (and creates the database); wait for it.
    for _ in $(seq 1 120); do
        if curl -sf -o /dev/null "http://127.0.0.1:$port/manager/1/WebForm_Manager/WebFormTypeList"; then
            echo "serving on http://127.0.0.1:$port"
            exit 0
        fi
        sleep 1
    done
    echo "the server did not answer; see $run/fastcgi.log" >&2
    stop
    exit 1
    ;;
stop)
    stop
    ;;
*)
    echo "usage: $0 start [PORT] | stop" >&2
    exit 2
    ;;
esac
