#!/bin/sh
# pg.sh: the program's own PostgreSQL 15 (stands in for the SQL Server of the original).
#
#   db/pg.sh start   start it on 127.0.0.1 if it is not running; on first use create the
#                    cluster, role "partmaster" (password "partmaster") and database
#                    "partmaster" owned by it, and load db/schema.sql and db/seed.sql as that role
#   db/pg.sh stop    stop it
#   db/pg.sh url     print the Npgsql connection string
#   db/pg.sh status  say whether it runs
#
# Environment: PGDATA_DIR (default $HOME/.partmaster/pg), PGPORT (default 54329),
#              PG_BIN (default /usr/lib/postgresql/15/bin).
# As root the server runs as the OS user "postgres" (runuser); otherwise as the current user.
# The unix socket lives in the data directory; TCP listens on 127.0.0.1 only; fsync is off.
set -eu

DB_DIR=$(cd "$(dirname "$0")" && pwd)
PGDATA_DIR=${PGDATA_DIR:-$HOME/.partmaster/pg}
PGPORT=${PGPORT:-54329}
PG_BIN=${PG_BIN:-/usr/lib/postgresql/15/bin}
DB_NAME=partmaster
DB_ROLE=partmaster
DB_PASSWORD=partmaster

case "$PGDATA_DIR" in /*) ;; *) PGDATA_DIR=$(pwd)/$PGDATA_DIR ;; esac
LOG_FILE=$PGDATA_DIR/server.log

as_owner() {
    if [ "$(id -u)" = 0 ]; then
        runuser -u postgres -- "$@"
    else
        "$@"
    fi
}

is_running() {
    [ -f "$PGDATA_DIR/PG_VERSION" ] && as_owner "$PG_BIN/pg_ctl" -D "$PGDATA_DIR" status >/dev/null 2>&1
}

# psql over the socket in the data directory (local connections are trusted)
run_psql() {
    "$PG_BIN/psql" -X -q -v ON_ERROR_STOP=1 -h "$PGDATA_DIR" -p "$PGPORT" "$@"
}

# root: the postgres user must be able to reach the data directory (e.g. under /root);
# give o+x (traverse only) to the ancestors, from the top down, that stop it
make_reachable() {
    rest=${1#/} path=
    while [ -n "$rest" ]; do
        part=${rest%%/*}
        case "$rest" in */*) rest=${rest#*/} ;; *) rest= ;; esac
        [ -n "$part" ] || continue
        path=$path/$part
        if [ -d "$path" ] && ! runuser -u postgres -- test -x "$path"; then
            chmod o+x "$path"
            echo "pg.sh: made $path traversable (o+x) for the postgres user"
        fi
    done
}

init_cluster() {
    echo "pg.sh: creating cluster in $PGDATA_DIR"
    mkdir -p "$PGDATA_DIR"
    if [ "$(id -u)" = 0 ]; then
        chown postgres: "$PGDATA_DIR"
        make_reachable "$(dirname "$PGDATA_DIR")"
    fi
    chmod 700 "$PGDATA_DIR"
    as_owner "$PG_BIN/initdb" -D "$PGDATA_DIR" -U postgres -E UTF8 --locale=C \
        --auth-local=trust --auth-host=scram-sha-256 --no-sync >/dev/null
}

create_database() {
    echo "pg.sh: creating role and database $DB_NAME"
    if [ -z "$(run_psql -U postgres -d postgres -tA -c "select 1 from pg_roles where rolname = '$DB_ROLE'")" ]; then
        run_psql -U postgres -d postgres -c "create role $DB_ROLE login password '$DB_PASSWORD'"
    fi
    run_psql -U postgres -d postgres -c "create database $DB_NAME owner $DB_ROLE"
    if run_psql -U "$DB_ROLE" -d "$DB_NAME" -f "$DB_DIR/schema.sql" &&
       run_psql -U "$DB_ROLE" -d "$DB_NAME" -f "$DB_DIR/seed.sql" >/dev/null; then
        echo "pg.sh: loaded schema.sql and seed.sql"
    else
        # drop the half-loaded database so the next start tries again
        run_psql -U postgres -d postgres -c "drop database $DB_NAME" || true
        echo "pg.sh: loading schema.sql / seed.sql failed" >&2
        exit 1
    fi
}

start() {
    if is_running; then
        echo "pg.sh: already running ($PGDATA_DIR, 127.0.0.1:$PGPORT)"
    else
        [ -f "$PGDATA_DIR/PG_VERSION" ] || init_cluster
        as_owner "$PG_BIN/pg_ctl" -D "$PGDATA_DIR" -l "$LOG_FILE" -w -t 60 \
            -o "-p $PGPORT -k $PGDATA_DIR -c listen_addresses=127.0.0.1 -c fsync=off" start >/dev/null
        echo "pg.sh: started ($PGDATA_DIR, 127.0.0.1:$PGPORT)"
    fi
    # first use (or an earlier load that failed): create the database and load it
    if [ -z "$(run_psql -U postgres -d postgres -tA -c "select 1 from pg_database where datname = '$DB_NAME'")" ]; then
        create_database
    fi
}

stop() {
    if is_running; then
        as_owner "$PG_BIN/pg_ctl" -D "$PGDATA_DIR" -w -m fast stop >/dev/null
        echo "pg.sh: stopped"
    else
        echo "pg.sh: not running"
    fi
}

case "${1:-}" in
    start)  start ;;
    stop)   stop ;;
    url)    echo "Host=127.0.0.1;Port=$PGPORT;Username=$DB_ROLE;Password=$DB_PASSWORD;Database=$DB_NAME" ;;
    status) if is_running; then echo "running ($PGDATA_DIR, 127.0.0.1:$PGPORT)"; else echo "not running"; exit 3; fi ;;
    *)      echo "usage: $0 start|stop|url|status" >&2; exit 2 ;;
esac
