#!/usr/bin/env bash
# Stops what start.sh started, by the process ids it wrote.
cd "$(dirname "$0")"
data=${WELVANEX_DATA:-var}
for name in nginx fastcgi sqlserver; do
  [ -f "$data/$name.pid" ] && kill "$(cat "$data/$name.pid")" 2>/dev/null
  rm -f "$data/$name.pid"
done
exit 0
