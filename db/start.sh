#!/usr/bin/env bash
# Starts MariaDB on 127.0.0.1:3307 (installing it when missing) and recreates the database common.
set -e
cd "$(dirname "$0")/.."
export PATH="$PATH:/usr/sbin"
if ! command -v mariadbd >/dev/null; then
    apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y mariadb-server
fi
if ! mariadb-admin -h127.0.0.1 -P3307 -uroot ping >/dev/null 2>&1; then
    datos="${TMPDIR:-/tmp}/common-mariadb"
    rm -rf "$datos"
    mariadb-install-db --user="$(whoami)" --datadir="$datos" --auth-root-authentication-method=normal >/dev/null 2>&1
    mariadbd --user="$(whoami)" --datadir="$datos" --bind-address=127.0.0.1 --port=3307 \
        --socket="$datos/mariadb.sock" --pid-file="$datos/mariadb.pid" >"$datos/error.log" 2>&1 &
    until mariadb-admin -h127.0.0.1 -P3307 -uroot ping >/dev/null 2>&1; do sleep 1; done
fi
mariadb -h127.0.0.1 -P3307 -uroot -e "drop database if exists common; create database common"
mariadb -h127.0.0.1 -P3307 -uroot common < src/schema.sql
