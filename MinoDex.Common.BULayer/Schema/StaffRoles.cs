namespace MinoDex.Common.BULayer.Schema
{
	/// <summary>
	/// StaffRolesData数据表的字段名类
	/// </summary>
	public class StaffRoles
	{
		/// <summary>表名
		/// </summary>
		public static string TABLENAME="T_StaffRoles";
		/// <summary>ID
		/// </summary>
		public static string  ID="ID";

		/// <summary>ID
		/// </summary>
		public static string  ID_FULL="T_StaffRoles.ID";

		/// <summary>ID
		/// </summary>
		public static string  ID_TABLE_FULL="T_StaffRolesID";
		
		/// <summary>角色表键值
		/// </summary>
		public static string  RolesID="RolesID";

		/// <summary>角色表键值
		/// </summary>
		public static string  RolesID_FULL="T_StaffRoles.RolesID";

		/// <summary>角色表键值
		/// </summary>
		public static string  RolesID_TABLE_FULL="T_StaffRolesRolesID";
		
		/// <summary>用户表键值
		/// </summary>
		public static string  StaffID="StaffID";

		/// <summary>用户表键值
		/// </summary>
		public static string  StaffID_FULL="T_StaffRoles.StaffID";

		/// <summary>用户表键值
		/// </summary>
		public static string  StaffID_TABLE_FULL="T_StaffRolesStaffID";
		
		/// <summary>状态
		/// </summary>
		public static string  Enabled="Enabled";

		/// <summary>状态
		/// </summary>
		public static string  Enabled_FULL="T_StaffRoles.Enabled";

		/// <summary>状态
		/// </summary>
		public static string  Enabled_TABLE_FULL="T_StaffRolesEnabled";
		
		/// <summary>类型栏目
		/// </summary>
		public static string  SortCode="SortCode";

		/// <summary>类型栏目
		/// </summary>
		public static string  SortCode_FULL="T_StaffRoles.SortCode";

		/// <summary>类型栏目
		/// </summary>
		public static string  SortCode_TABLE_FULL="T_StaffRolesSortCode";
		
		/// <summary>说明
		/// </summary>
		public static string  Description="Description";

		/// <summary>说明
		/// </summary>
		public static string  Description_FULL="T_StaffRoles.Description";

		/// <summary>说明
		/// </summary>
		public static string  Description_TABLE_FULL="T_StaffRolesDescription";
		
		/// <summary>创建员工
		/// </summary>
		public static string  CreateStaffID="CreateStaffID";

		/// <summary>创建员工
		/// </summary>
		public static string  CreateStaffID_FULL="T_StaffRoles.CreateStaffID";

		/// <summary>创建员工
		/// </summary>
		public static string  CreateStaffID_TABLE_FULL="T_StaffRolesCreateStaffID";
		
		/// <summary>发布日期
		/// </summary>
		public static string  CreateDate="CreateDate";

		/// <summary>发布日期
		/// </summary>
		public static string  CreateDate_FULL="T_StaffRoles.CreateDate";

		/// <summary>发布日期
		/// </summary>
		public static string  CreateDate_TABLE_FULL="T_StaffRolesCreateDate";
		
		/// <summary>
		/// Every member is static, so an instance holds nothing. Each column has three names: the
		/// bare column, the table-qualified form, and the table name joined to the column with no
		/// separator. For example, "T_StaffRoles" plus "RolesID" gives "T_StaffRolesRolesID". These
		/// are plain static fields rather than constants, so an assignment anywhere changes the
		/// name for every later reader.
		/// </summary>
		public StaffRoles()
		{
		}
	}
}
