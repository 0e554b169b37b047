#!/usr/bin/env bash
# 构建全部项目, 在 Mono + Xvfb 下运行全部测试; 有测试失败时以非零退出。
set -euo pipefail
cd "$(dirname "$0")"
dotnet build WinAutoCode.sln -nologo -v q
export MONO_IOMAP=all
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
log=$(mktemp)
status=0
# 只运行解决方案里的测试项目
dlls=$(grep -o 'tests[\\/][A-Za-z.]*[\\/][A-Za-z.]*\.csproj' WinAutoCode.sln | tr '\\' '/' | sed -E 's#tests/([^/]+)/.*#tests/\1/bin/Debug/\1.dll#')
xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" $dlls -parallel none 2>&1 | tee "$log" || status=$?
tr -d ',' < "$log" | awk '/GRAND TOTAL:/ { t = $3; e = $4; f = $5; s = $6; g = 1 }
     /Total: [0-9]+ Errors:/ && !g { t = $3; e = $5; f = $7; s = $9 }
     END { printf "%d passed, %d failed, %d skipped\n", t - e - f - s, e + f, s }'
rm -f "$log"
exit $status
