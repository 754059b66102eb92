#!/usr/bin/env bash
# Stand-in for the receipt printer (小票打印机): sets up CUPS with the cups-pdf printer, queue `PDF`, so that
# PosRetailReportForm.myDirPrintBill() prints through the normal System.Drawing.Printing API (Mono -> libcups)
# and every receipt lands as a PDF file. Idempotent; runs as root (or with sudo) on Debian, without systemd.
#   RECEIPT_PDF_DIR  where the PDFs are written (default /var/spool/cups-pdf/receipts)
# Read a receipt back with: pdftotext -layout "$RECEIPT_PDF_DIR"/<file>.pdf -
set -euo pipefail
SUDO=""
[ "$(id -u)" = 0 ] || SUDO=sudo
OUT_DIR="${RECEIPT_PDF_DIR:-/var/spool/cups-pdf/receipts}"
QUEUE=PDF

# 1. Packages: CUPS, the cups-pdf backend, pdftotext, a font with Chinese glyphs (Droid Sans Fallback: CJK only,
#    so Latin comes from another font and the PDF keeps all text; with a font holding both, Ghostscript drops some).
PKGS="cups printer-driver-cups-pdf poppler-utils fonts-droid-fallback"
missing=""
for p in $PKGS; do
    dpkg-query -W -f='${Status}' "$p" 2>/dev/null | grep -q "install ok installed" || missing="$missing $p"
done
if [ -n "$missing" ]; then
    export DEBIAN_FRONTEND=noninteractive
    $SUDO apt-get update
    $SUDO apt-get install -y --no-install-recommends $missing
fi

# 2. cups-pdf: every job, whoever sends it, goes to one known folder as job_<job id>-<title>.pdf (Mono sends the
#    title "Untitled").
CONF=/etc/cups/cups-pdf.conf
$SUDO mkdir -p "$OUT_DIR"
$SUDO chmod 1777 "$OUT_DIR"
setconf() { # key value: replace the key's line (commented or not), or append it
    if $SUDO grep -qE "^#?$1[[:space:]]" "$CONF"; then
        $SUDO sed -i -E "s|^#?$1[[:space:]].*|$1 $2|" "$CONF"
    else
        echo "$1 $2" | $SUDO tee -a "$CONF" >/dev/null
    fi
}
setconf Out "$OUT_DIR"
setconf AnonDirName "$OUT_DIR"
setconf UserUMask 0000
setconf Label 1

# 3. Start the scheduler (no systemd here): cupsd daemonizes itself.
if ! lpstat -r 2>/dev/null | grep -q "is running"; then
    $SUDO cupsd
fi
for i in $(seq 1 30); do
    lpstat -r 2>/dev/null | grep -q "is running" && break
    sleep 1
done
lpstat -r | grep -q "is running" || { echo "cupsd did not start" >&2; exit 1; }

# 4. The queue: the package's postinst adds it only when the scheduler already ran at install time.
if ! lpstat -p "$QUEUE" >/dev/null 2>&1; then
    PPD=$(ls /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd /usr/share/ppd/cups-pdf/CUPS-PDF*.ppd 2>/dev/null | head -n 1)
    $SUDO lpadmin -p "$QUEUE" -v cups-pdf:/ -E -P "$PPD"
fi
$SUDO cupsenable "$QUEUE"
$SUDO cupsaccept "$QUEUE"
# the system default too: a POS with no receipt printer set prints here as well
$SUDO lpadmin -d "$QUEUE"
for i in $(seq 1 30); do
    lpstat -p "$QUEUE" 2>/dev/null | grep -q "$QUEUE" && break
    sleep 1
done
lpstat -p "$QUEUE"
echo "receipt printer stand-in: queue $QUEUE, PDFs in $OUT_DIR"
