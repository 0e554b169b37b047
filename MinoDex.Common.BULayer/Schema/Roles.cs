namespace MinoDex.Common.BULayer.Schema
{
	/// <summary>
	/// RolesData数据表的字段名类
	/// </summary>
	public class Roles
	{
		/// <summary>表名
		/// </summary>
		public static string TABLENAME = "T_Roles";
		/// <summary>ID
		/// </summary>
		public static string ID = "ID";
		/// <summary>角色名称
		/// </summary>
		public static string FullName = "FullName";
	}
}
