#!/usr/bin/env bash
# Starts PostgreSQL if it is not running, then creates and seeds the helpdesk database if it is missing.
# With --fresh the database is made anew from schema.sql and seed.sql.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
if ! pg_isready -q -h 127.0.0.1; then
  version=$(ls /usr/lib/postgresql | sort -n | tail -1)
  if [ -z "$(pg_lsclusters -h | awk -v v="$version" '$1==v')" ]; then pg_createcluster "$version" main; fi
  pg_ctlcluster "$version" main start || true
  for i in $(seq 30); do pg_isready -q -h 127.0.0.1 && break; sleep 1; done
fi
as_postgres() { su postgres -c "$*"; }
as_postgres "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname='helpdesk'\"" | grep -q 1 ||
  as_postgres "psql -qc \"CREATE ROLE helpdesk LOGIN PASSWORD 'helpdesk'\""
if [ "${1:-}" = "--fresh" ]; then as_postgres "psql -qc 'DROP DATABASE IF EXISTS helpdesk WITH (FORCE)'"; fi
if ! as_postgres "psql -tAc \"SELECT 1 FROM pg_database WHERE datname='helpdesk'\"" | grep -q 1; then
  as_postgres "psql -qc 'CREATE DATABASE helpdesk OWNER helpdesk'"
  PGPASSWORD=helpdesk psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U helpdesk -d helpdesk -f "$here/schema.sql" -f "$here/seed.sql"
fi
