#!/bin/bash
# Starts the stand-in for the store's SQL Server database (part 008): Debian's MariaDB,
# bound to 127.0.0.1:3306, with database storedb / user wct (password wct) and the
# scripts of stubs/StoreDb loaded. Idempotent: reuses a running server, reloads the scripts.
set -e
ROOT="$(cd "$(dirname "$0")/../.." && pwd)"
if ! command -v mariadbd >/dev/null 2>&1 || ! command -v mariadb >/dev/null 2>&1; then
  export DEBIAN_FRONTEND=noninteractive
  apt-get update -qq >/dev/null 2>&1 || true
  apt-get install -y -qq mariadb-server mariadb-client >/dev/null
fi
DATADIR=/var/lib/storedb-mariadb
SOCK=$DATADIR/mariadb.sock
ping() { mariadb-admin --protocol=tcp -h 127.0.0.1 -P 3306 -u root ping >/dev/null 2>&1 || mariadb-admin -S "$SOCK" -u root ping >/dev/null 2>&1; }
if ! ping; then
  if [ ! -d "$DATADIR/mysql" ]; then
    mkdir -p "$DATADIR" && chown mysql:mysql "$DATADIR"
    mariadb-install-db --user=mysql --datadir="$DATADIR" --auth-root-authentication-method=normal >/dev/null
  fi
  nohup mariadbd --user=mysql --datadir="$DATADIR" --bind-address=127.0.0.1 --port=3306 \
    --socket="$SOCK" --pid-file="$DATADIR/mariadb.pid" --skip-name-resolve \
    --character-set-server=utf8mb4 --collation-server=utf8mb4_general_ci \
    --log-error="$DATADIR/error.log" </dev/null >/dev/null 2>&1 &
  for i in $(seq 1 60); do ping && break; sleep 1; done
fi
ping || { echo "mariadb did not start"; tail -20 "$DATADIR/error.log"; exit 1; }
# A server already answering on 3306 may be Debian's own (started by the package): use its socket.
[ -S "$SOCK" ] || SOCK=/run/mysqld/mysqld.sock
mariadb -S "$SOCK" -u root <<'SQL'
CREATE DATABASE IF NOT EXISTS storedb CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS 'wct'@'127.0.0.1' IDENTIFIED BY 'wct';
CREATE USER IF NOT EXISTS 'wct'@'localhost' IDENTIFIED BY 'wct';
ALTER USER 'wct'@'127.0.0.1' IDENTIFIED BY 'wct';
ALTER USER 'wct'@'localhost' IDENTIFIED BY 'wct';
GRANT ALL ON storedb.* TO 'wct'@'127.0.0.1';
GRANT ALL ON storedb.* TO 'wct'@'localhost';
GRANT SELECT ON mysql.proc TO 'wct'@'127.0.0.1';
FLUSH PRIVILEGES;
SQL
for f in "$ROOT"/stubs/StoreDb/*.sql; do
  mariadb -S "$SOCK" -u root storedb < "$f"
done
echo "mariadb store database ready on 127.0.0.1:3306"
