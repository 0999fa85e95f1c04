#!/usr/bin/env bash
# スイートが使う外部サービスを入れて起動する（README と .ci/run の両方がこれを呼ぶ）。
#  - Firebird 3 : DocCreate / DORLENIA 共通の DCRDB.FDB（SYSDBA/masterkey, localhost）
#  - PostgreSQL : ORCA の代わり（stubs/orca/orca.sql、ロール/DB orca/orca、5432）
#  - vsftpd     : DORLENIA の FTP 送信先（127.0.0.1:2121、ユーザー dorlenia）
#  - CUPS       : cups-pdf プリンター（印刷ジョブを PDF にする）
#  - フォント   : 日本語の代替フォントに IPA ゴシック（Noto CJK だけでは行の高さが大きく、Mono が文字を描かない）
set -euo pipefail
here=$(cd "$(dirname "$0")/.." && pwd)

pkgs="mono-devel xvfb xauth libgdiplus fonts-noto-cjk fonts-ipafont-gothic fonts-ipafont-mincho firebird3.0-server postgresql vsftpd cups printer-driver-cups-pdf"
missing=""
for p in $pkgs; do dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"; done
if [ -n "$missing" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
fi

# --- Firebird ---
if ! pgrep -x fbguard >/dev/null; then
  /usr/sbin/fbguard -daemon -forever
  sleep 2
fi
for i in $(seq 1 20); do (echo > /dev/tcp/127.0.0.1/3050) 2>/dev/null && break; sleep 0.5; done
if ! fbsvcmgr localhost:service_mgr -user SYSDBA -password masterkey -action_display_user >/dev/null 2>&1; then
  pw=$(sed -n 's/^ISC_PASSWORD="\{0,1\}\([^"]*\)"\{0,1\}$/\1/p' /etc/firebird/3.0/SYSDBA.password)
  fbsvcmgr localhost:service_mgr -user SYSDBA -password "$pw" \
    -action_modify_user -sec_username SYSDBA -sec_password masterkey
  sed -i 's/^ISC_PASSWORD=.*/ISC_PASSWORD="masterkey"/' /etc/firebird/3.0/SYSDBA.password
fi

# --- PostgreSQL (ORCA の代わり) ---
pg_ctlcluster 15 main status >/dev/null 2>&1 || pg_ctlcluster 15 main start
su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname='orca'\"" | grep -q 1 ||
  su postgres -c "psql -qc \"CREATE ROLE orca LOGIN PASSWORD 'orca'\""
su postgres -c "psql -tAc \"SELECT 1 FROM pg_database WHERE datname='orca'\"" | grep -q 1 ||
  su postgres -c "createdb -O orca -E UTF8 -T template0 orca"
if ! PGPASSWORD=orca psql -h 127.0.0.1 -U orca -d orca -tAc "SELECT to_regclass('tbl_ptnum')" | grep -q tbl_ptnum; then
  for f in "$here"/stubs/orca/*.sql; do
    [ -e "$f" ] && PGPASSWORD=orca psql -q -h 127.0.0.1 -U orca -d orca -v ON_ERROR_STOP=1 -f "$f"
  done
fi

# --- vsftpd (DORLENIA の FTP 送信先) ---
id dorlenia >/dev/null 2>&1 || useradd -m -s /bin/bash dorlenia
echo "dorlenia:dorlenia" | chpasswd
mkdir -p /var/run/vsftpd/empty
pgrep -x vsftpd >/dev/null || /usr/sbin/vsftpd "$here/scripts/vsftpd.conf"

# --- CUPS + cups-pdf ---
pgrep -x cupsd >/dev/null || { /usr/sbin/cupsd; sleep 2; }
lpstat -p PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null ||
  lpadmin -p PDF -E -v cups-pdf:/ -m raw
lpadmin -d PDF
echo "services: firebird, postgresql, vsftpd, cups ready"
