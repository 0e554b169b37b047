using System;

namespace WinAutoCode.BULayer
{
	/// <summary>
	/// Group 的查询对象定义
	///(对应数据库表为：WinAutoCode.BULayer.Schema.Group)
	/// </summary>
	[Serializable]
	public class GroupQuery
	{
		/// <summary>
		/// 表顺序排序字段 用户排序 格式 "  ID   "
		/// </summary>
		public string SortField = " ID ";
		/// <summary>
		/// 表顺序排序方式 用于排序 格式 "  ASC / DESC  "
		/// </summary>
		public string SortDir = " DESC ";
	}
}
