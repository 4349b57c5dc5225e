#!/bin/bash
# Stands in for an edge AI device: answers Meldetra's configuration request with a camera list
# and publishes analytics events, through an MQTT broker with mosquitto_sub / mosquitto_pub
# (Debian package mosquitto-clients).
#
# Usage:
#   edge-device.sh [-h host] [-p port] [-u user -P pass] serve cameras.json
#       Publishes cameras.json on meldetra/config each time a message arrives on
#       meldetra/getconfig, and serves the event images under www/ over HTTP on
#       port 80 (python3 -m http.server), as http://<device>/static/... Runs until killed.
#   edge-device.sh [-h host] [-p port] [-u user -P pass] publish event.json topic
#       Publishes event.json once on the topic, e.g. meldetra/cam1/lpr.
# The broker defaults to 127.0.0.1:1883.
set -eu

usage() {
    sed -n '6,13s/^# \{0,1\}//p' "$0" >&2
    exit 2
}

host=127.0.0.1
port=1883
auth=()
while getopts "h:p:u:P:" opt; do
    case "$opt" in
        h) host=$OPTARG ;;
        p) port=$OPTARG ;;
        u) auth+=(-u "$OPTARG") ;;
        P) auth+=(-P "$OPTARG") ;;
        *) usage ;;
    esac
done
shift $((OPTIND - 1))
broker=(-h "$host" -p "$port" "${auth[@]}")

[ $# -ge 2 ] || usage
command=$1
file=$2
[ -r "$file" ] || { echo "edge-device: cannot read $file" >&2; exit 1; }

case "$command" in
    serve)
        [ $# -eq 2 ] || usage
        # The plug-in downloads an LPR event's images from the device on port 80.
        python3 -m http.server 80 --directory "$(dirname "$0")/www" >/dev/null &
        http_pid=$!
        # One output line per request, whatever the request's payload holds.
        exec {requests}< <(exec mosquitto_sub "${broker[@]}" -t meldetra/getconfig -F '%t')
        sub_pid=$!
        trap 'kill "$sub_pid" "$http_pid" 2>/dev/null' EXIT
        trap 'exit 0' INT TERM
        echo "edge-device: serving $file on $host:$port" >&2
        while read -r -u "$requests" _; do
            if mosquitto_pub "${broker[@]}" -t meldetra/config -f "$file"; then
                echo "edge-device: sent configuration" >&2
            else
                echo "edge-device: sending the configuration failed" >&2
            fi
        done
        # mosquitto_sub ends by itself only when it cannot connect; pass on its exit status.
        wait "$sub_pid"
        ;;
    publish)
        [ $# -eq 3 ] || usage
        mosquitto_pub "${broker[@]}" -t "$3" -f "$file"
        ;;
    *)
        usage
        ;;
esac
