#!/usr/bin/env bash
# Starts a private OpenLDAP slapd, the directory server the LDAP plugin (029) talks to, on 127.0.0.1 only:
# its own config and mdb database in DIR (default /tmp/eldanix-slapd), port PORT (default 3890), suffix
# dc=example,dc=com, schemas core+cosine+inetorgperson, anonymous read, seeded from people.ldif beside this script.
# A slapd started earlier from the same DIR is stopped first, so each run starts from the seed data.
# Needs: apt-get install -y slapd ldap-utils. Usage: start-slapd.sh [DIR] [PORT]
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
dir=${1:-/tmp/eldanix-slapd}
port=${2:-3890}

if [ -f "$dir/slapd.pid" ]; then
    kill "$(cat "$dir/slapd.pid")" 2>/dev/null || true
    for _ in $(seq 50); do [ -f "$dir/slapd.pid" ] || break; sleep 0.1; done
fi
rm -rf "$dir"
mkdir -p "$dir/db"
cat > "$dir/slapd.conf" <<EOF
include /etc/ldap/schema/core.schema
include /etc/ldap/schema/cosine.schema
include /etc/ldap/schema/inetorgperson.schema
pidfile $dir/slapd.pid
modulepath /usr/lib/ldap
moduleload back_mdb
access to * by * read
database mdb
suffix "dc=example,dc=com"
rootdn "cn=admin,dc=example,dc=com"
directory $dir/db
maxsize 10485760
EOF
slapadd -q -f "$dir/slapd.conf" -l "$here/people.ldif"
slapd -f "$dir/slapd.conf" -h "ldap://127.0.0.1:$port/"
for _ in $(seq 50); do
    if ldapsearch -x -LLL -H "ldap://127.0.0.1:$port/" -b "" -s base namingContexts >/dev/null 2>&1; then
        echo "slapd on ldap://127.0.0.1:$port/ (dc=example,dc=com), data in $dir"
        exit 0
    fi
    sleep 0.2
done
echo "slapd did not answer on 127.0.0.1:$port" >&2
exit 1
