#!/usr/bin/env bash
# Stand-in for the mall's MySQL database (商场数据库接口, XmlAppConfig.IsUserInterSCLO == 2): MariaDB with its ODBC
# driver from Debian, on this machine. Installs the packages, starts mysqld in the background (no systemd), creates
# the database `posdata`, the user and the table `dalritia` that QueryRefNo's reversal and PosDataToShangChang insert
# into, and registers the ODBC driver with unixODBC as "MariaDB Unicode". Idempotent; runs as root (or with sudo).
# The setting to use (AppConfig.xml, MallOdbcConnection):
#   Driver={MariaDB Unicode};Server=127.0.0.1;Database=posdata;Port=3306;User=dalritia;Password=dalritia;OPTION=3
# Read the rows back with: mysql -e 'select * from posdata.dalritia'
set -euo pipefail
SUDO=""
[ "$(id -u)" = 0 ] || SUDO=sudo
DB_USER=dalritia
DB_PASS=dalritia
DRIVER="MariaDB Unicode"

# 1. Packages: the server, the client, unixODBC and MariaDB's ODBC driver.
PKGS="mariadb-server mariadb-client unixodbc odbc-mariadb"
missing=""
for p in $PKGS; do
    dpkg-query -W -f='${Status}' "$p" 2>/dev/null | grep -q "install ok installed" || missing="$missing $p"
done
if [ -n "$missing" ]; then
    export DEBIAN_FRONTEND=noninteractive
    $SUDO apt-get update
    $SUDO apt-get install -y --no-install-recommends $missing
fi

# 2. Start the server in the background unless it already answers (it listens on 127.0.0.1:3306).
if ! $SUDO mysqladmin ping >/dev/null 2>&1; then
    $SUDO mkdir -p /run/mysqld
    $SUDO chown mysql:mysql /run/mysqld
    $SUDO sh -c 'nohup mysqld_safe --user=mysql --bind-address=127.0.0.1 --port=3306 >/dev/null 2>&1 &'
fi
for i in $(seq 1 60); do
    $SUDO mysqladmin ping >/dev/null 2>&1 && break
    sleep 1
done
$SUDO mysqladmin ping >/dev/null 2>&1 || { echo "mysqld did not start" >&2; exit 1; }

# 3. Database, user and table. The reversal writes the time as 'yyyy-MM-dd HH:mm:ss' and six signed amounts
#    (a reversal's are negative).
$SUDO mysql <<SQL
CREATE DATABASE IF NOT EXISTS posdata DEFAULT CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS '$DB_USER'@'localhost' IDENTIFIED BY '$DB_PASS';
CREATE USER IF NOT EXISTS '$DB_USER'@'127.0.0.1' IDENTIFIED BY '$DB_PASS';
GRANT ALL PRIVILEGES ON posdata.* TO '$DB_USER'@'localhost';
GRANT ALL PRIVILEGES ON posdata.* TO '$DB_USER'@'127.0.0.1';
FLUSH PRIVILEGES;
CREATE TABLE IF NOT EXISTS posdata.dalritia (
    TranDateTime DATETIME NOT NULL,
    PayAmt DECIMAL(18,2) NOT NULL DEFAULT 0,
    Cash DECIMAL(18,2) NOT NULL DEFAULT 0,
    Card DECIMAL(18,2) NOT NULL DEFAULT 0,
    Other DECIMAL(18,2) NOT NULL DEFAULT 0,
    Coupon DECIMAL(18,2) NOT NULL DEFAULT 0,
    DisAmt DECIMAL(18,2) NOT NULL DEFAULT 0
);
SQL

# 4. The ODBC driver: the package registers it when odbcinst is present at install time; make sure it is there.
if ! odbcinst -q -d -n "$DRIVER" >/dev/null 2>&1; then
    LIB=$(ls /usr/lib/*/odbc/libmaodbc.so 2>/dev/null | head -n 1)
    [ -n "$LIB" ] || { echo "libmaodbc.so not found" >&2; exit 1; }
    TMP=$(mktemp)
    printf '[%s]\nDescription=MariaDB Connector/ODBC (Unicode)\nDriver=%s\nUsageCount=1\n' "$DRIVER" "$LIB" > "$TMP"
    $SUDO odbcinst -i -d -f "$TMP" >/dev/null
    rm -f "$TMP"
fi
odbcinst -q -d -n "$DRIVER" >/dev/null
echo "mall database stand-in: MariaDB on 127.0.0.1:3306, database posdata, user $DB_USER, ODBC driver {$DRIVER}"
