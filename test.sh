#!/usr/bin/env bash
# Builds everything and runs all tests: starts PostgreSQL if it is not running, makes the database
# anew and loads the schema and the stand-ins' seed, builds the solution, starts the stand-ins (stubs/standins.sh),
# runs the tests and stops what it started.
set -u
cd "$(dirname "$0")"
started_pg=0
if ! pg_isready -q -h 127.0.0.1; then
  cluster=$(pg_lsclusters -h | awk 'NR==1 {print $1, $2}')
  pg_ctlcluster $cluster start && started_pg=1
  for i in $(seq 30); do pg_isready -q -h 127.0.0.1 && break; sleep 1; done
fi
cleanup() {
  bash stubs/standins.sh stop
  [ "$started_pg" = 1 ] && pg_ctlcluster $cluster stop
}
trap cleanup EXIT

psql_pg() { su postgres -c "psql -v ON_ERROR_STOP=1 -q $*"; }
psql_pg "-tc \"SELECT 1 FROM pg_roles WHERE rolname='backend'\"" | grep -q 1 ||
  psql_pg "-c \"CREATE ROLE backend LOGIN PASSWORD 'backend'\""
psql_pg "-c 'DROP DATABASE IF EXISTS backend'" && psql_pg "-c 'CREATE DATABASE backend OWNER backend'" || exit 1
for f in AlreTro/db/schema.sql stubs/ApiService/seed.sql; do
  PGPASSWORD=backend psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U backend -d backend -f $f || exit 1
done

dotnet build Backend.sln -v q -nologo || exit 1
bash stubs/standins.sh start || exit 1
xvfb-run -a dotnet test tests/Backend.Tests/Backend.Tests.csproj --no-build -nologo
