#!/bin/sh
# Builds the installer into a folder whose path holds a space, then runs it in a terminal
# (Console.ReadKey needs one) against the stand-ins in stubs/.
top=$(cd "$(dirname "$0")/.." && pwd)
tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT
out="$tmp/install dir"
dotnet build "$top/src" -o "$out" >"$tmp/build.log" || { cat "$tmp/build.log"; exit 1; }
export PATH="$top/stubs:$PATH" DRIVER_STORE="$tmp/store"
passed=0
failed=0

run()
{
    timeout 60 script -qec "'$out/ConsoleApplication2'" /dev/null </dev/null >"$tmp/out"
}

has()
{
    grep -q "$1" "$tmp/out"
}

tally()
{
    if [ "$1" -eq 0 ]
    then
        passed=$((passed + 1))
    else
        failed=$((failed + 1))
        echo "FAIL: $2"
        cat "$tmp/out"
    fi
}

run && has "Driver has been successfully installed." && has "ExitCode: 0" && cmp -s "$out"/*.inf "$tmp/store/oem0.inf"
tally $? "installs the package beside the executable"

rm "$out"/*.inf
run && has "It looks like the driver is not installed" && has "Refused: there is no file" && has "ExitCode: [1-9]"
tally $? "reports pnputil's reason when the package is missing"

echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
