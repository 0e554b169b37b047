namespace MinoDex.Common.BULayer.Schema
{
	/// <summary>
	/// MemberData数据表的字段名类
	/// </summary>
	public class Member
	{
		/// <summary>表名
		/// </summary>
		public static string TABLENAME = "Member";
	}
}
