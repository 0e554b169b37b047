#!/usr/bin/env bash
# 启动程序: 构建, 启动 SQL Server 替身 (127.0.0.1,14330), 首次运行时建程序自己的库 WinAutoCode,
# 然后在当前显示器上 (没有 DISPLAY 时在 xvfb-run 下) 运行 WinAutoCode.exe; 程序退出时替身也停止。
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/SqlServer/SqlServer.csproj -nologo -v q
dotnet build WinAutoCode/WinAutoCode.csproj -nologo -v q
export MONO_IOMAP=all
srv=stubs/SqlServer/bin/Debug
[ -f "$srv/data/WinAutoCode.sqlite" ] || mono "$srv/SqlServerStandIn.exe" -script WinAutoCode WinAutoCode.BULayer/sql/WinAutoCode.sql
mono "$srv/SqlServerStandIn.exe" &
trap 'kill $!' EXIT
cd WinAutoCode/bin/Debug
if [ -n "${DISPLAY:-}" ]; then mono WinAutoCode.exe; else xvfb-run -a -s "-screen 0 1280x1024x24" mono WinAutoCode.exe; fi
