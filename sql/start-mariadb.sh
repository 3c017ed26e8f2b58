#!/bin/bash
# Starts this machine's MariaDB with the settings the program needs (table names in any case)
# and loads the mandanten database.
set -euo pipefail
cat > /etc/mysql/mariadb.conf.d/90-fenvito.cnf <<'CNF'
[mysqld]
lower_case_table_names=1
CNF
if ! mysqladmin ping >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  (mysqld_safe >/dev/null 2>&1 &)
  for i in $(seq 60); do mysqladmin ping >/dev/null 2>&1 && break; sleep 1; done
fi
mysql < "$(dirname "$0")/mandanten.sql"
