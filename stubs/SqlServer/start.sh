#!/bin/bash
# Starts the SQL Server stand-in: Debian's PostgreSQL, the sample database (loaded once from sample.sql, login
# "sample" / "Sample#2026"), then the TDS server on 127.0.0.1:${SQLSERVER_PORT:-1433} in the background.
# It waits until the stand-in answers. Run as root.
set -e
here=$(cd "$(dirname "$0")" && pwd)
port=${SQLSERVER_PORT:-1433}
cluster=$(pg_lsclusters -h | head -1 | awk '{print $1" "$2}')
pg_ctlcluster $cluster start 2>/dev/null || true
for i in $(seq 60); do pg_isready -q -h 127.0.0.1 && break; sleep 1; done
psql_admin() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qtA "$@"; }
if [ -z "$(psql_admin -c "SELECT 1 FROM pg_database WHERE datname = 'SampleShop'")" ]; then
	psql_admin -c "DO \$\$ BEGIN IF NOT EXISTS (SELECT 1 FROM pg_roles WHERE rolname = 'sample') THEN CREATE ROLE sample LOGIN PASSWORD 'Sample#2026'; END IF; END \$\$"
	psql_admin -c 'CREATE DATABASE "SampleShop" OWNER sample'
	PGPASSWORD='Sample#2026' psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U sample -d SampleShop -f "$here/sample.sql"
fi
if ! (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null; then
	dotnet build -c Release -v q -nologo "$here/SqlServer.csproj" >/dev/null
	SQLSERVER_PORT=$port nohup dotnet "$here/bin/Release/net10.0/SqlServer.dll" >/tmp/sqlserver-standin.log 2>&1 &
	for i in $(seq 60); do (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 1; done
fi
(exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && echo "SQL Server stand-in answers on 127.0.0.1:$port"
