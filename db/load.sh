#!/usr/bin/env bash
# Creates the server's database on the local MariaDB (settings as in MELREVIO.Server.Core/config/DB.config),
# then loads the schema and the first-start data.
set -euo pipefail
cd "$(dirname "$0")"
mariadb <<'SQL'
DROP DATABASE IF EXISTS melrevio;
CREATE DATABASE melrevio CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'melrevio'@'localhost' IDENTIFIED BY 'melrevio';
CREATE USER IF NOT EXISTS 'melrevio'@'127.0.0.1' IDENTIFIED BY 'melrevio';
GRANT ALL ON melrevio.* TO 'melrevio'@'localhost';
GRANT ALL ON melrevio.* TO 'melrevio'@'127.0.0.1';
-- THSysHzMap.backupdb copies the tables into <database>_bak
CREATE DATABASE IF NOT EXISTS melrevio_bak CHARACTER SET utf8mb4;
GRANT ALL ON melrevio_bak.* TO 'melrevio'@'localhost';
GRANT ALL ON melrevio_bak.* TO 'melrevio'@'127.0.0.1';
SQL
mariadb melrevio < schema.sql
[ -f data.sql ] && mariadb melrevio < data.sql
echo "database melrevio loaded"
