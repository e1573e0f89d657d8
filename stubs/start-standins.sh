#!/usr/bin/env bash
# Starts the stand-ins for the outside hosts on this machine, all on loopback:
#   Tally read side  - MariaDB (database TallyUser) reached over ODBC
#   Tally write side - stubs/Tally listener taking XML envelopes over HTTP
# Usage: stubs/start-standins.sh          start (does nothing for what already runs)
#        stubs/start-standins.sh stop     stop what this script started
# Ports and users: stubs/standins.env. Run state (data, logs, pids): stubs/.run/ (git-ignored).
set -euo pipefail
STUBS="$(cd "$(dirname "$0")" && pwd)"
source "$STUBS/standins.env"
RUN="$STUBS/.run"
mkdir -p "$RUN"
DB_SOCKET="$RUN/mariadb.sock"
TALLY_EXE="$STUBS/Tally/bin/TallyStandIn.exe"
ODBC="DRIVER={MariaDB Unicode};SERVER=127.0.0.1;PORT=$TALLY_DB_PORT;DATABASE=TallyUser;UID=$TALLY_DB_USER;PWD=$TALLY_DB_PASSWORD"

stop_pid() { # name: ends the process whose id this script stored in $RUN/name.pid
  local f="$RUN/$1.pid" pid
  pid="$(cat "$f" 2>/dev/null || true)"
  if [ -n "$pid" ] && kill -0 "$pid" 2>/dev/null; then
    kill "$pid"
    for _ in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.2; done
  fi
  rm -f "$f"
}

wait_for() { # what command...: retries the command for up to 60 s
  local what="$1"; shift
  for _ in $(seq 120); do "$@" >/dev/null 2>&1 && return 0; sleep 0.5; done
  echo "$what did not come up; see $RUN/*.log" >&2; exit 1
}

if [ "${1:-}" = "stop" ]; then
  # --- other stand-ins: stop them here ---
  stop_pid Zoho
  stop_pid QuickBooks
  stop_pid Licence
  stop_pid tally
  stop_pid mariadb
  echo "stand-ins stopped"
  exit 0
fi

# --- Tally read side: MariaDB ---
if ! odbcinst -q -d 2>/dev/null | grep -qx '\[MariaDB Unicode\]'; then
  printf '[MariaDB Unicode]\nDriver=libmaodbc.so\nDescription=MariaDB Connector/ODBC(Unicode)\n' > "$RUN/odbcinst.ini"
  odbcinst -i -d -f "$RUN/odbcinst.ini" >/dev/null
fi
if [ ! -d "$RUN/mariadb/mysql" ]; then
  mariadb-install-db --no-defaults --datadir="$RUN/mariadb" --user="$(id -un)" \
    --auth-root-authentication-method=socket > "$RUN/mariadb-install.log" 2>&1
fi
# A server already answering on the port (started from another checkout) is used as it is.
if ! mariadb-admin --no-defaults --protocol=tcp -h127.0.0.1 -P"$TALLY_DB_PORT" ping >/dev/null 2>&1; then
  mariadbd --no-defaults --datadir="$RUN/mariadb" --socket="$DB_SOCKET" --port="$TALLY_DB_PORT" \
    --bind-address=127.0.0.1 --pid-file="$RUN/mariadb.pid" --user="$(id -un)" \
    --log-error="$RUN/mariadb.log" > /dev/null 2>&1 &
  wait_for MariaDB mariadb-admin --no-defaults --socket="$DB_SOCKET" -uroot ping
fi
DB="mariadb --no-defaults --socket=$DB_SOCKET -uroot"
if mariadb-admin --no-defaults --socket="$DB_SOCKET" -uroot ping >/dev/null 2>&1 && [ -z "$($DB -N -e "SHOW DATABASES LIKE 'TallyUser'")" ]; then
  $DB -e "CREATE USER IF NOT EXISTS '$TALLY_DB_USER'@'127.0.0.1' IDENTIFIED BY '$TALLY_DB_PASSWORD';
          CREATE USER IF NOT EXISTS '$TALLY_DB_USER'@'localhost' IDENTIFIED BY '$TALLY_DB_PASSWORD';
          CREATE DATABASE TallyUser CHARACTER SET utf8mb4;
          GRANT ALL ON TallyUser.* TO '$TALLY_DB_USER'@'127.0.0.1';
          GRANT ALL ON TallyUser.* TO '$TALLY_DB_USER'@'localhost';"
  $DB TallyUser < "$STUBS/Tally/schema.sql"
fi

# --- Tally write side: the XML listener ---
if [ ! -f "$TALLY_EXE" ] || [ -n "$(find "$STUBS/Tally" -maxdepth 1 -newer "$TALLY_EXE" \( -name '*.cs' -o -name '*.csproj' \))" ]; then
  dotnet build "$STUBS/Tally/TallyStandIn.csproj" -c Release -o "$STUBS/Tally/bin" -nologo -v q > "$RUN/tally-build.log" 2>&1 \
    || { cat "$RUN/tally-build.log" >&2; exit 1; }
fi
if ! curl -s -o /dev/null -X POST -d '<ENVELOPE></ENVELOPE>' "http://127.0.0.1:$TALLY_PORT/"; then
  TALLY_ODBC="$ODBC" nohup mono "$TALLY_EXE" "$TALLY_PORT" > "$RUN/tally.log" 2>&1 &
  echo $! > "$RUN/tally.pid"
  wait_for "Tally listener" curl -sf -X POST -d '<ENVELOPE></ENVELOPE>' "http://127.0.0.1:$TALLY_PORT/"
fi

# --- other stand-ins (licence, Zoho, QuickBooks): start them here ---
start_standin() { # name project port: builds the stand-in when needed and starts it under mono
  local exe="$STUBS/$1/bin/$2.exe"
  if [ ! -f "$exe" ] || [ -n "$(find "$STUBS/$1" -maxdepth 1 -newer "$exe" \( -name '*.cs' -o -name '*.csproj' \))" ]; then
    dotnet build "$STUBS/$1/$2.csproj" -c Release -o "$STUBS/$1/bin" -nologo -v q > "$RUN/$1-build.log" 2>&1 \
      || { cat "$RUN/$1-build.log" >&2; exit 1; }
  fi
  if ! curl -s -o /dev/null "http://127.0.0.1:$3/"; then
    nohup mono "$exe" "$3" > "$RUN/$1.log" 2>&1 &
    echo $! > "$RUN/$1.pid"
    wait_for "$1 stand-in" curl -s "http://127.0.0.1:$3/"
  fi
}
start_standin Licence LicenceStandIn "$LICENCE_PORT"
start_standin QuickBooks QuickBooksStandIn "$QUICKBOOKS_PORT"
start_standin Zoho ZohoStandIn "$ZOHO_PORT"

# --- the program's base sheets: copied from the build into its application data folder, keeping files already there ---
APP_DATA="${XDG_CONFIG_HOME:-$HOME/.config}/PririRaApp"
if [ -d "$STUBS/../JaldeTix/bin/Debug/Data" ]; then mkdir -p "$APP_DATA" && cp -rn "$STUBS/../JaldeTix/bin/Debug/Data" "$APP_DATA/"; fi

echo "TallyOdbcConnectionString: $ODBC"
echo "Tally server: http://localhost:$TALLY_PORT"
