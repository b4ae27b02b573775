#!/usr/bin/env bash
# Installs what a fresh Debian machine lacks, builds the solution and runs the tests under Mono and
# Xvfb; ends with the line "N passed, N failed". With --setup it only installs and builds.
set -uo pipefail
cd "$(dirname "$0")/.."
packages="mono-complete xvfb xauth python3 python3-pyftpdlib libvlc5 vlc-plugin-base vlc-plugin-video-output cups printer-driver-cups-pdf poppler-utils"
missing=$(for p in $packages; do dpkg -s "$p" >/dev/null 2>&1 || echo "$p"; done)
if [ -n "$missing" ]; then
  apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $missing || exit 1
fi
dotnet build EasySlideShow.slnx -nologo -v q -clp:ErrorsOnly || exit 1
[ "${1:-}" = "--setup" ] && exit 0

# the print test prints to a CUPS PDF printer; cups-pdf writes to ~/PDF of the user (by the passwd home)
if ! lpstat -r 2>/dev/null | grep -q "is running"; then
  cupsd -f & cupsd_pid=$!
  for _ in $(seq 50); do lpstat -r 2>/dev/null | grep -q "is running" && break; sleep 0.2; done
fi
lpadmin -p PDF -E -v cups-pdf:/ -m lsb/usr/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null && lpadmin -d PDF
export PRINT_PDF_FOLDER="$(getent passwd "$(id -un)" | cut -d: -f6)/PDF"

packages_dir=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages_dir/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
home=$(mktemp -d)
log="$home/xunit.log"
(cd tests/bin/Debug/net48 && HOME="$home" MONO_REGISTRY_PATH="$home/registry" \
  xvfb-run -a -s "-screen 0 1024x768x24" mono "$runner" Tests.dll -noshadow) 2>&1 | tee "$log"
rc=${PIPESTATUS[0]}
[ -n "${cupsd_pid:-}" ] && kill "$cupsd_pid"
summary=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$log" | tail -1)
read -r total errors failed skipped <<< "$(echo "$summary" | tr -dc '0-9 ' | tr -s ' ')"
total=${total:-0}; errors=${errors:-0}; failed=${failed:-0}; skipped=${skipped:-0}
echo "$((total - failed - errors - skipped)) passed, $((failed + errors)) failed, $skipped skipped"
[ "$total" -gt 0 ] && [ "$rc" -eq 0 ]
