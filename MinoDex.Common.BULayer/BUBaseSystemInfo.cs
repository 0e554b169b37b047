using System;

namespace MinoDex.Common.BULayer
{
	/// <summary>
	/// 系统设置: 异常是否记录到异常表、是否写入系统事件日志, 以及软件名称(事件源)
	/// </summary>
	public class BUBaseSystemInfo
	{
		/// <summary>是否记录异常到 T_Exception</summary>
		public static bool LogException = true;
		/// <summary>是否写入系统事件日志</summary>
		public static bool EventLog = false;
		/// <summary>软件名称, 用作事件日志的源和日志名</summary>
		public static string SoftName = "MinoDex";
	}
}
