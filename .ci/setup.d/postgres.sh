#!/usr/bin/env bash
# 002 Setup: the uninstall backs the store database up with pg_dump. This starts a PostgreSQL
# cluster of its own under /tmp, on 127.0.0.1:5433, with the user, password and database that
# PGManger (002_EVMETORXSKSetup/src/Pgsql/PGManger.cs) uses. Idempotent.
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive
PGDIR=/tmp/evmetor-pg
PORT=5433
if ! ls /usr/lib/postgresql/*/bin/initdb >/dev/null 2>&1; then
  apt-get install -y -qq postgresql >/dev/null
fi
BIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
if [ ! -s "$PGDIR/data/PG_VERSION" ]; then
  rm -rf "$PGDIR"; mkdir -p "$PGDIR"; chown postgres: "$PGDIR"
  echo postgres > "$PGDIR/pw"; chown postgres: "$PGDIR/pw"
  su postgres -c "$BIN/initdb -D $PGDIR/data -U postgres --pwfile=$PGDIR/pw --auth=scram-sha-256 -E UTF8" >/dev/null
fi
if ! su postgres -c "$BIN/pg_ctl -D $PGDIR/data status" >/dev/null 2>&1; then
  su postgres -c "$BIN/pg_ctl -D $PGDIR/data -l $PGDIR/log -w -o '-h 127.0.0.1 -p $PORT -k $PGDIR' start" >/dev/null
fi
export PGPASSWORD=postgres
for i in $(seq 30); do
  psql -h 127.0.0.1 -p $PORT -U postgres -Atc 'select 1' postgres >/dev/null 2>&1 && break
  sleep 1
done
if [ "$(psql -h 127.0.0.1 -p $PORT -U postgres -Atc "select 1 from pg_database where datname='evmetor'" postgres)" != 1 ]; then
  psql -h 127.0.0.1 -p $PORT -U postgres -qc 'create database evmetor' postgres
  psql -h 127.0.0.1 -p $PORT -U postgres -qc 'create table store_info(id int primary key, name text); insert into store_info values (1, $$store$$)' evmetor
fi
echo "postgres on 127.0.0.1:$PORT ready"
