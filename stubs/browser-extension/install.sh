#!/bin/sh
# Installs the stand-in for the browser's automation extension where Debian's chromium finds it:
# the extension in its system extensions folder (its launcher loads each one), the native
# messaging host with its manifest, and the flags that chromium needs here. Run it as root.
set -e
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p /usr/share/chromium/extensions/renlato-automation /etc/chromium/native-messaging-hosts
cp "$here/manifest.json" "$here/background.js" /usr/share/chromium/extensions/renlato-automation/
install -m 755 "$here/host.js" /usr/local/lib/renlato-native-host.js
# The key in manifest.json fixes the extension's id that allowed_origins names.
cat > /etc/chromium/native-messaging-hosts/com.renlato.nativebrowser.json <<JSON
{
  "name": "com.renlato.nativebrowser",
  "description": "Stand-in native messaging host of the browser's automation extension",
  "path": "/usr/local/lib/renlato-native-host.js",
  "type": "stdio",
  "allowed_origins": ["chrome-extension://blbccbpmogjpkmadmklbamalkmjikjee/"]
}
JSON
# Chromium refuses to run as root with its sandbox; the rest keeps it off the network and quiet.
cat > /etc/chromium.d/renlato-automation <<'FLAGS'
export CHROMIUM_FLAGS="$CHROMIUM_FLAGS --no-first-run --disable-background-networking --disable-component-update --disable-sync --log-level=3"
if [ "$(id -u)" = 0 ]; then export CHROMIUM_FLAGS="$CHROMIUM_FLAGS --no-sandbox"; fi
FLAGS
