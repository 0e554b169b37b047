namespace WinAutoCode.BULayer.Schema
{
	/// <summary>
	///	表数据对象：Code 对应数据库表 Code
	/// </summary>
	public class Code
	{
		/// <summary>
		///初始化一个表数据对象 Code
		/// </summary>
		public Code()
		{
		}

		///<summary>
		/// 表名
		///</summary>
		public static string TABLENAME = "Code";
		///<summary>
		/// 字段：ID 对应数据库表字段说明为：ID
		///</summary>
		public static string ID = "ID";
		/// <summary>
		/// _FULL is the table-qualified name for SQL; _TABLE_FULL is table and field joined with no
		/// separator, e.g. "CodeID".
		/// </summary>
		public static string ID_FULL = "Code.ID";
		public static string ID_TABLE_FULL = "CodeID";
		///<summary>
		/// 字段：Title 对应数据库表字段说明为：Title
		///</summary>
		public static string Title = "Title";
		public static string Title_FULL = "Code.Title";
		public static string Title_TABLE_FULL = "CodeTitle";
		///<summary>
		/// 字段：GroupID 对应数据库表字段说明为：GroupID
		///</summary>
		public static string GroupID = "GroupID";
		/// <summary>
		/// GroupID ties a snippet to a row of the Group table. The names are static and writable
		/// rather than const, so they can be changed at run time.
		/// </summary>
		public static string GroupID_FULL = "Code.GroupID";
		public static string GroupID_TABLE_FULL = "CodeGroupID";
		///<summary>
		/// 字段：Category 对应数据库表字段说明为：
		///</summary>
		public static string Category = "Category";
		public static string Category_FULL = "Code.Category";
		public static string Category_TABLE_FULL = "CodeCategory";
		///<summary>
		/// 字段：Content 对应数据库表字段说明为：
		///</summary>
		public static string Content = "Content";
		public static string Content_FULL = "Code.Content";
		public static string Content_TABLE_FULL = "CodeContent";
		
	}
}
