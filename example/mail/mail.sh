#!/usr/bin/env bash
# Starts (or stops) Exim (SMTP, 127.0.0.1:2525, CRAM-MD5 user sender/secret) and Dovecot (POP3,
# 127.0.0.1:1110, USER/PASS and APOP user recv/pass) on loopback for the tests and the example.
# Usage: mail.sh start|stop [DIR]   (DIR defaults to /tmp/telberix-mail; run as root)
set -eu
here=$(cd "$(dirname "$0")" && pwd)
dir=${2:-/tmp/telberix-mail}
stop() {
  for file in "$dir/spool/exim-daemon.pid" "$dir/dovecot-run/master.pid"; do
    pid=$(cat "$file" 2>/dev/null) || continue
    kill "$pid" 2>/dev/null || continue
    for i in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
  done
}
case "${1:-}" in
  stop) stop; exit 0 ;;
  start) ;;
  *) echo "usage: $0 start|stop [DIR]" >&2; exit 2 ;;
esac
stop
mkdir -p "$dir/spool" "$dir/mail/recv"
sed "s|@DIR@|$dir|g" "$here/exim.conf" > "$dir/exim.conf"
sed "s|@DIR@|$dir|g" "$here/dovecot.conf" > "$dir/dovecot.conf"
echo 'recv:{PLAIN}pass' > "$dir/users"
chown root:root "$dir/exim.conf"; chmod 644 "$dir/exim.conf"
chown mail:mail "$dir" "$dir/spool" "$dir/mail/recv"
exim -C "$dir/exim.conf" -bd -q30m -oP "$dir/spool/exim-daemon.pid"
dovecot -c "$dir/dovecot.conf"
for port in 2525 1110; do
  for i in $(seq 50); do (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.2; done
  (echo > /dev/tcp/127.0.0.1/$port) 2>/dev/null || { echo "port $port did not open" >&2; exit 1; }
done
echo "mail servers up in $dir"
