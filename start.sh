#!/bin/bash
# Starts the back end on this machine: PostgreSQL (database dratevio, db/schema.sql and the rows of
# configuration in db/configuracao.sql), the build, and the web site web/ under nginx +
# fastcgi-mono-server4 on http://127.0.0.1:8080/.
# "./start.sh stop" ends what it started (by process id).
set -euo pipefail
HERE=$(cd "$(dirname "$0")" && pwd); cd "$HERE"
RUN=$HERE/out/run
export MONO_IOMAP=all DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1

stop() {
  if [ -f "$RUN/nginx/nginx.pid" ]; then nginx -c "$RUN/nginx.conf" -p "$RUN/nginx/" -s stop 2>/dev/null || true; fi
  for f in "$RUN"/fastcgi*.pid; do
    [ -f "$f" ] || continue
    pid=$(cat "$f"); kill "$pid" 2>/dev/null || true
    for i in 1 2 3 4 5; do kill -0 "$pid" 2>/dev/null || break; sleep 1; done
    kill -9 "$pid" 2>/dev/null || true; rm -f "$f"
  done
}
if [ "${1:-}" = "stop" ]; then stop; exit 0; fi

need=""
for p in mono-devel mono-fastcgi-server4 nginx-light postgresql curl openssl; do
  dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
  export DEBIAN_FRONTEND=noninteractive
  apt-get update -q; apt-get install -y -q --no-install-recommends $need
fi

# Database
pg_ctlcluster 15 main start 2>/dev/null || true
for i in $(seq 1 30); do pg_isready -h 127.0.0.1 -p 5432 -q && break; sleep 1; done
su postgres -c "psql -v ON_ERROR_STOP=1 -q" <<'SQL'
DO $$ BEGIN IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname='dratevio') THEN CREATE ROLE dratevio LOGIN PASSWORD 'dratevio'; END IF; END $$;
SELECT 'CREATE DATABASE dratevio OWNER dratevio' WHERE NOT EXISTS (SELECT FROM pg_database WHERE datname='dratevio')\gexec
SQL
for f in db/schema.sql db/configuracao.sql; do PGPASSWORD=dratevio psql -h 127.0.0.1 -U dratevio -d dratevio -v ON_ERROR_STOP=1 -q -f $f; done

# Self-signed test certificate of the company, in Mono's LocalMachine TrustedPeople store (where
# AssinaturaDigital looks), its private key in the machine key pairs
CERT=$RUN/certificado
if [ ! -f "$CERT/certificado.pfx" ]; then
  mkdir -p "$CERT"
  # Mono hands the key to BoringSSL with each part padded to full length, and BoringSSL refuses a
  # part that then starts with a zero byte ("Assigning private key failed"): draw until none does
  until [ "$(openssl rsa -in "$CERT/chave.pem" -traditional -outform DER 2>/dev/null | openssl asn1parse -inform DER |
             awk -F: '/INTEGER/ { printf "%d ", length($NF) }')" = "2 512 6 512 256 256 256 256 256 " ]; do
    openssl genrsa -out "$CERT/chave.pem" 2048 2>/dev/null
  done
  openssl req -x509 -new -key "$CERT/chave.pem" -days 3650 -out "$CERT/certificado.pem" \
    -subj "/CN=TRANSPORTES TESTE:11222333000181" -addext "keyUsage=critical,digitalSignature,nonRepudiation" 2>/dev/null
  openssl pkcs12 -export -in "$CERT/certificado.pem" -inkey "$CERT/chave.pem" -out "$CERT/certificado.pfx" -passout pass:teste \
    -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1
fi
mkdir -p /usr/share/.mono/certs/TrustedPeople
openssl x509 -in "$CERT/certificado.pem" -outform DER -out /usr/share/.mono/certs/TrustedPeople/dratevio-teste.cer
certmgr -importKey -c -m -p teste My "$CERT/certificado.pfx" > /dev/null

# Build into the sites' bin/
dotnet build DrateVio.Virtual.csproj -c Release -nologo -v q -o web/bin
dotnet build stubs/web/Stubs.Web.csproj -c Release -nologo -v q -o stubs/web/bin

# Web host: nginx on 127.0.0.1:8080 in front of fastcgi-mono-server4 (Debian's xsp4 crashes on Mono 6.8)
stop
mkdir -p "$RUN/nginx"
cat > "$RUN/nginx.conf" <<NGINX
worker_processes 1; daemon on; pid $RUN/nginx/nginx.pid; error_log $RUN/nginx/error.log warn;
events { worker_connections 64; }
http {
  access_log $RUN/nginx/access.log;
  client_body_temp_path $RUN/nginx/body; fastcgi_temp_path $RUN/nginx/fcgi;
  proxy_temp_path $RUN/nginx/proxy; uwsgi_temp_path $RUN/nginx/uwsgi; scgi_temp_path $RUN/nginx/scgi;
  client_max_body_size 50m;
  server {
    listen 127.0.0.1:8080; root $HERE/web;
    location / {
      fastcgi_pass 127.0.0.1:9000;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
  # Stand-ins for SEFAZ and the maker's other servers (stubs/web). The report and SIM services are
  # reached by a URL that the code upper- or lower-cases, so their names are matched in any case.
  server {
    listen 127.0.0.1:8081; root $HERE/stubs/web;
    rewrite "(?i)^/webrpt\.asmx(.*)\$" /WebRPT.asmx\$1 last;
    rewrite "(?i)^/nfse\.asmx(.*)\$" /NFSe.asmx\$1 last;
    rewrite "(?i)^/simconsulta\.asmx(.*)\$" /SimConsulta.asmx\$1 last;
    location / {
      fastcgi_pass 127.0.0.1:9001;
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
    }
  }
}
NGINX
cd "$HERE/web"
nohup fastcgi-mono-server4 /applications=/:"$HERE/web" /socket=tcp:127.0.0.1:9000 > "$RUN/fastcgi.log" 2>&1 < /dev/null &
echo $! > "$RUN/fastcgi.pid"
cd "$HERE/stubs/web"
nohup fastcgi-mono-server4 /applications=/:"$HERE/stubs/web" /socket=tcp:127.0.0.1:9001 > "$RUN/fastcgi-stubs.log" 2>&1 < /dev/null &
echo $! > "$RUN/fastcgi-stubs.pid"
cd "$HERE"
nginx -c "$RUN/nginx.conf" -p "$RUN/nginx/"
for i in $(seq 1 60); do
  code=$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:8080/WS/DrateVioVirtual.asmx?wsdl" || true)
  [ "$code" = "200" ] && break; sleep 1
done
echo "Back end:  http://127.0.0.1:8080/WS/DrateVioVirtual.asmx"
echo "Stand-ins: http://127.0.0.1:8081/ (SEFAZ/, DrateVioVirtual2.asmx, NFSe.asmx, SimConsulta.asmx, WebRPT.asmx)"
echo "Pages:     http://127.0.0.1:8080/CopiaFatura.aspx?q=...  CopiaCte.aspx?q=...  CopiaPDF.aspx?q=..."
echo "Stop with: ./start.sh stop"
