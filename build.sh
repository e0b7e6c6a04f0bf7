#!/usr/bin/env bash
# Builds every part: the course builder and its example, the web site's assemblies (into
# 002_WelvaNex/src/bin), the course-manager controls, the stand-ins in stubs/ and the tests.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build WelvaNex.slnx -nologo -v q -clp:ErrorsOnly
