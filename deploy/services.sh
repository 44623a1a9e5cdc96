# Starts and stops the services of JW, all on 127.0.0.1: the SQL Server stand-in (14330), the Mono FastCGI
# server (9000) and nginx (8080). Sourced by start.sh and test.sh from the repository folder.
jw_wait_port() {
  for _ in $(seq 1 120); do
    (exec 3<>/dev/tcp/127.0.0.1/$1) 2>/dev/null && return 0
    sleep 0.5
  done
  echo "port $1 did not open" >&2; return 1
}
jw_start() {
  mkdir -p data/nginx-tmp
  dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll "$1" Database/JW.sql 14330 >data/sqlserver.log 2>&1 &
  JW_PIDS="$!"
  fastcgi-mono-server4 /applications=/:"$PWD/Web" /socket=tcp:127.0.0.1:9000 >data/fastcgi.log 2>&1 &
  JW_PIDS="$JW_PIDS $!"
  nginx -p "$PWD/" -c deploy/nginx.conf -g 'daemon off;' &
  JW_PIDS="$JW_PIDS $!"
  jw_wait_port 14330 && jw_wait_port 9000 && jw_wait_port 8080
}
jw_stop() {
  kill $JW_PIDS 2>/dev/null
  wait $JW_PIDS 2>/dev/null
}
