#!/usr/bin/env bash
# Stand-in for the mall's FTP server (商场接口文件上传, XmlAppConfig.TransType other than "1"): vsftpd from Debian on
# 127.0.0.1, started in the background without systemd, with its own configuration. Anonymous login; uploads
# (STOR, overwriting allowed) go into the folder upload/ under the FTP root. Idempotent; runs as root (or with sudo).
#   MALL_FTP_ROOT  the FTP root (default /srv/mallftp; the files arrive in $MALL_FTP_ROOT/upload)
#   MALL_FTP_PORT  the port (default 2121)
# The setting to use (AppConfig.xml): ServerPath ftp://127.0.0.1:2121/upload/ with TransType 2.
# Transfers are logged to /var/log/vsftpd-mall.log.
set -euo pipefail
SUDO=""
[ "$(id -u)" = 0 ] || SUDO=sudo
ROOT="${MALL_FTP_ROOT:-/srv/mallftp}"
PORT="${MALL_FTP_PORT:-2121}"
CONF=/etc/vsftpd-mall.conf
LOG=/var/log/vsftpd-mall.log

# 1. The package (its own service on port 21 is not used; its postinst creates the user ftp).
if ! dpkg-query -W -f='${Status}' vsftpd 2>/dev/null | grep -q "install ok installed"; then
    export DEBIAN_FRONTEND=noninteractive
    $SUDO apt-get update
    $SUDO apt-get install -y --no-install-recommends vsftpd
fi
id ftp >/dev/null 2>&1 || $SUDO useradd --system --home-dir /srv/ftp --shell /usr/sbin/nologin ftp

# 2. The root must not be writable by the anonymous user (vsftpd refuses a writable chroot); upload/ is.
$SUDO mkdir -p "$ROOT/upload" /var/run/vsftpd/empty
$SUDO chown root:root "$ROOT"
$SUDO chmod 755 "$ROOT"
$SUDO chown ftp:ftp "$ROOT/upload"
$SUDO chmod 755 "$ROOT/upload"

# 3. The configuration: standalone, in the background, on loopback only; no namespaces or seccomp (containers).
$SUDO tee "$CONF" >/dev/null <<CONF
listen=YES
listen_ipv6=NO
listen_address=127.0.0.1
listen_port=$PORT
background=YES
anonymous_enable=YES
no_anon_password=YES
anon_root=$ROOT
local_enable=NO
write_enable=YES
anon_upload_enable=YES
anon_mkdir_write_enable=YES
anon_other_write_enable=YES
anon_umask=022
ftp_username=ftp
pasv_enable=YES
pasv_address=127.0.0.1
pasv_min_port=30000
pasv_max_port=30100
port_enable=YES
connect_from_port_20=NO
secure_chroot_dir=/var/run/vsftpd/empty
isolate=NO
isolate_network=NO
seccomp_sandbox=NO
xferlog_enable=YES
xferlog_std_format=NO
vsftpd_log_file=$LOG
use_localtime=YES
CONF

# 4. Start it unless it already listens on the port.
listening() { (exec 3<>/dev/tcp/127.0.0.1/"$PORT") 2>/dev/null; }
if ! listening; then
    $SUDO vsftpd "$CONF"
fi
for i in $(seq 1 30); do
    listening && break
    sleep 1
done
listening || { echo "vsftpd did not start" >&2; exit 1; }
echo "mall FTP stand-in: vsftpd on ftp://127.0.0.1:$PORT/, anonymous, uploads in $ROOT/upload"
