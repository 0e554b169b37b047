namespace MinoDex.Common.BULayer.Schema
{
	/// <summary>
	/// RemindData数据表的字段名类
	/// </summary>
	public class Remind
	{
		/// <summary>表名
		/// </summary>
		public static string TABLENAME="Remind";
		/// <summary>ID
		/// </summary>
		public static string  ID="ID";

		/// <summary>ID
		/// </summary>
		public static string  ID_FULL="Remind.ID";

		/// <summary>ID
		/// </summary>
		public static string  ID_TABLE_FULL="RemindID";
		
		/// <summary>Title
		/// </summary>
		public static string  Title="Title";

		/// <summary>Title
		/// </summary>
		public static string  Title_FULL="Remind.Title";

		/// <summary>Title
		/// </summary>
		public static string  Title_TABLE_FULL="RemindTitle";
		
		/// <summary>Content
		/// </summary>
		public static string  Content="Content";

		/// <summary>Content
		/// </summary>
		public static string  Content_FULL="Remind.Content";

		/// <summary>Content
		/// </summary>
		public static string  Content_TABLE_FULL="RemindContent";
		
		/// <summary>栏目
		/// </summary>
		public static string  Category="Category";

		/// <summary>栏目
		/// </summary>
		public static string  Category_FULL="Remind.Category";

		/// <summary>栏目
		/// </summary>
		public static string  Category_TABLE_FULL="RemindCategory";
		
		/// <summary>SortCode
		/// </summary>
		public static string  SortCode="SortCode";

		/// <summary>SortCode
		/// </summary>
		public static string  SortCode_FULL="Remind.SortCode";

		/// <summary>SortCode
		/// </summary>
		public static string  SortCode_TABLE_FULL="RemindSortCode";
		
		/// <summary>状态
		/// </summary>
		public static string  Enabled="Enabled";

		/// <summary>状态
		/// </summary>
		public static string  Enabled_FULL="Remind.Enabled";

		/// <summary>状态
		/// </summary>
		public static string  Enabled_TABLE_FULL="RemindEnabled";
		
		/// <summary>创建用户
		/// </summary>
		public static string  CreateStaffID="CreateStaffID";

		/// <summary>创建用户
		/// </summary>
		public static string  CreateStaffID_FULL="Remind.CreateStaffID";

		/// <summary>创建用户
		/// </summary>
		public static string  CreateStaffID_TABLE_FULL="RemindCreateStaffID";
		
		/// <summary>创建日期
		/// </summary>
		public static string  CreateDate="CreateDate";

		/// <summary>创建日期
		/// </summary>
		public static string  CreateDate_FULL="Remind.CreateDate";

		/// <summary>创建日期
		/// </summary>
		public static string  CreateDate_TABLE_FULL="RemindCreateDate";
		
		/// <summary>修改用户
		/// </summary>
		public static string  ModifyStaffID="ModifyStaffID";

		/// <summary>修改用户
		/// </summary>
		public static string  ModifyStaffID_FULL="Remind.ModifyStaffID";

		/// <summary>修改用户
		/// </summary>
		public static string  ModifyStaffID_TABLE_FULL="RemindModifyStaffID";
		
		/// <summary>修改日期
		/// </summary>
		public static string  ModifyDate="ModifyDate";

		/// <summary>修改日期
		/// </summary>
		public static string  ModifyDate_FULL="Remind.ModifyDate";

		/// <summary>修改日期
		/// </summary>
		public static string  ModifyDate_TABLE_FULL="RemindModifyDate";
		

		/// <summary>
		/// All members are static, and an instance holds no state. This table name has no T_
		/// prefix, so the qualified form is "Remind.Title" and the joined form is "RemindTitle".
		/// Unlike StaffRoles, this list also names ModifyStaffID and ModifyDate. The names are
		/// plain static fields, not constants, so reassigning one at run time changes it for every
		/// later reader.
		/// </summary>
		public Remind()
		{
		}
	}
}
