#!/bin/bash
# Starts the local MariaDB server that the SQL-DMO stand-in (stubs/SQLDMO) reads, when it is
# not running yet, and loads the sample database (stubs/sample.sql) into it.
set -e
if ! mysqladmin ping --silent >/dev/null 2>&1; then
    service mariadb start >/dev/null
    for i in $(seq 1 30); do
        mysqladmin ping --silent >/dev/null 2>&1 && break
        sleep 1
    done
fi
mysql < "$(dirname "$0")/sample.sql"
