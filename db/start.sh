#!/bin/sh
# Installs PostgreSQL from Debian's packages when it is missing, starts it, and makes the role gx,
# the database gxfe and the tables in schema.sql when they are absent. Safe to run again.
set -e
cd "$(dirname "$0")"
if ! command -v pg_lsclusters >/dev/null; then
	apt-get update
	DEBIAN_FRONTEND=noninteractive apt-get install -y postgresql
fi
pg_lsclusters -h | while read version cluster port status rest; do
	[ "$status" = online ] || pg_ctlcluster "$version" "$cluster" start
done
query() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qAt -c "$1"; }
[ "$(query "SELECT 1 FROM pg_roles WHERE rolname = 'gx'")" = 1 ] || query "CREATE ROLE gx LOGIN PASSWORD 'gx'"
[ "$(query "SELECT 1 FROM pg_database WHERE datname = 'gxfe'")" = 1 ] || query "CREATE DATABASE gxfe OWNER gx"
PGPASSWORD=gx PGOPTIONS="-c client_min_messages=warning" psql -h localhost -U gx -d gxfe -v ON_ERROR_STOP=1 -q -f schema.sql
