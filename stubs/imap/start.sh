#!/bin/bash
# Stand-in for the account server mail.me.com:993: a Dovecot IMAP server on this machine with
# TLS on 993, a self-signed certificate for mail.me.com that the machine trusts, the name
# pointed at 127.0.0.1 in the hosts file and one account, tester@me.com, whose password is in
# the users file beside this script. Run as root; running it again does no harm.
set -e
here="$(cd "$(dirname "$0")" && pwd)"
state=/var/lib/imap-standin
mkdir -p "$state/ssl" "$state/mail"
chown dovecot:dovecot "$state/mail"
cp "$here/users" "$state/users"

if [ ! -f "$state/ssl/mail.me.com.crt" ]; then
    openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=mail.me.com" \
        -addext "subjectAltName=DNS:mail.me.com" -addext "basicConstraints=critical,CA:TRUE" \
        -keyout "$state/ssl/mail.me.com.key" -out "$state/ssl/mail.me.com.crt" 2>/dev/null
fi
if ! cmp -s "$state/ssl/mail.me.com.crt" /usr/local/share/ca-certificates/mail.me.com.crt; then
    cp "$state/ssl/mail.me.com.crt" /usr/local/share/ca-certificates/mail.me.com.crt
    update-ca-certificates >/dev/null 2>&1
fi
grep -q "mail\.me\.com" /etc/hosts || echo "127.0.0.1 mail.me.com" >> /etc/hosts

cat > "$state/dovecot.conf.new" <<CONF
protocols = imap
listen = 127.0.0.1
base_dir = $state/run
log_path = $state/dovecot.log
ssl = required
ssl_cert = <$state/ssl/mail.me.com.crt
ssl_key = <$state/ssl/mail.me.com.key
auth_mechanisms = plain login
first_valid_uid = 1
passdb {
  driver = passwd-file
  args = scheme=PLAIN username_format=%u $state/users
}
userdb {
  driver = static
  args = uid=dovecot gid=dovecot home=$state/mail/%u
}
mail_location = maildir:~/Maildir:LAYOUT=fs
namespace inbox {
  inbox = yes
  separator = /
}
service imap-login {
  inet_listener imap {
    port = 0
  }
  inet_listener imaps {
    port = 993
    ssl = yes
  }
}
CONF
mv "$state/dovecot.conf.new" "$state/dovecot.conf"

# A live server is found by its command line: a master that was killed may linger as a zombie
# whose pid still answers, and then a reload would leave nothing listening.
if pgrep -f "dovecot -c $state/dovecot.conf" >/dev/null; then
    dovecot -c "$state/dovecot.conf" reload
else
    rm -f "$state/run/master.pid"
    dovecot -c "$state/dovecot.conf" 2>>"$state/dovecot.log"
fi
for i in $(seq 50); do
    (exec 3<>/dev/tcp/127.0.0.1/993) 2>/dev/null && exit 0
    sleep 0.2
done
echo "IMAP stand-in did not start; the end of $state/dovecot.log:" >&2
tail -n 20 "$state/dovecot.log" >&2
exit 1
