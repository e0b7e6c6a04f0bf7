#!/usr/bin/env bash
# Builds every part: the course builder and its example, the web site's assemblies (into
# WelvaNex/src/bin), the course-manager controls, the stand-ins in stubs/ (TinyLMS into the
# site's utility/tinylms.jar), the player's script (scorm-again, from npm) and the tests.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build WelvaNex.slnx -nologo -v q -clp:ErrorsOnly
# The TinyLMS stand-in, into the site's utility folder.
mkdir -p obj/tinylms WelvaNex/src/WelvaNex/utility
javac -d obj/tinylms stubs/tinylms/TinyLMS.java
jar cfe WelvaNex/src/WelvaNex/utility/tinylms.jar TinyLMS -C obj/tinylms .
# The player's SCORM 1.2 API object (scorm-again), served beside the player page.
(cd WelvaNex && npm install --no-audit --no-fund --loglevel=error)
cp WelvaNex/node_modules/scorm-again/dist/scorm12.min.js WelvaNex/src/WelvaNex/scormPlayer/
