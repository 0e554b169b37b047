namespace MinoDex.Common.BULayer.Schema
{
	/// <summary>
	/// ModuleSchema 的摘要说明。
	/// </summary>
	public class ModuleSchema
	{
		/// <summary>
		/// These are static fields, not constants. Any assignment at run time changes the name for
		/// every later query in the process.
		/// </summary>
		public ModuleSchema()
		{
		}
		/// <summary>
		/// Every column has three names. The bare name is used where the table is implied. _FULL is
		/// table.column, for joins where names could clash. _TABLE_FULL is the table name glued to
		/// the column name with no dot. For ID these are "ID", "T_Module.ID" and "T_ModuleID".
		/// </summary>
		public static string TABLENAME ="T_Module";		//表名
		/// <summary>
		/// Nothing derives one form from another, so renaming a column means changing all three
		/// strings together.
		/// </summary>
		public static string ID = "ID";
		/// <summary>
		/// Use the _FULL form when T_Module is joined to another table that also has this column,
		/// or the query becomes ambiguous.
		/// </summary>
		public static string ID_FULL = "T_Module.ID";
		/// <summary>
		/// This form contains no dot and is not a valid table.column reference in SQL.
		/// </summary>
		public static string ID_TABLE_FULL = "T_ModuleID";					//数据表中 ID 数据库字段 列名     唯一流水号
		public static string ParentID = "ParentID";
		public static string ParentID_FULL = "T_Module.ParentID";
		public static string ParentID_TABLE_FULL = "T_ModuleParentID";					//数据表中 ParentID 数据库字段 列名     父ID
		public static string FullName = "FullName";
		public static string FullName_FULL = "T_Module.FullName";
		public static string FullName_TABLE_FULL = "T_ModuleFullName";					//数据表中 FullName 数据库字段 列名     菜单组件名称
		public static string Code = "Code";
		public static string Code_FULL = "T_Module.Code";
		public static string Code_TABLE_FULL = "T_ModuleCode";					//数据表中 Code 数据库字段 列名     菜单组件编码
		public static string NavigateUrl = "NavigateUrl";
		public static string NavigateUrl_FULL = "T_Module.NavigateUrl";
		public static string NavigateUrl_TABLE_FULL = "T_ModuleNavigateUrl";					//数据表中 NavigateUrl 数据库字段 列名     导航地址
		public static string Target = "Target";
		public static string Target_FULL = "T_Module.Target";
		public static string Target_TABLE_FULL = "T_ModuleTarget";					//数据表中 Target 数据库字段 列名     扩展属性
		public static string WinForm = "WinForm";
		public static string WinForm_FULL = "T_Module.WinForm";
		public static string WinForm_TABLE_FULL = "T_ModuleWinForm";					//数据表中 WinForm 数据库字段 列名     有程序页面
		public static string ModuleHeight = "ModuleHeight";
		public static string ModuleHeight_FULL = "T_Module.ModuleHeight";
		public static string ModuleHeight_TABLE_FULL = "T_ModuleModuleHeight";					//数据表中 ModuleHeight 数据库字段 列名     窗体高度
		public static string ModuleWidth = "ModuleWidth";
		public static string ModuleWidth_FULL = "T_Module.ModuleWidth";
		public static string ModuleWidth_TABLE_FULL = "T_ModuleModuleWidth";					//数据表中 ModuleWidth 数据库字段 列名     窗体宽度
		public static string IsGroup = "IsGroup";
		public static string IsGroup_FULL = "T_Module.IsGroup";
		public static string IsGroup_TABLE_FULL = "T_ModuleIsGroup";					//数据表中 IsGroup 数据库字段 列名     组件类型
		public static string SortCode = "SortCode";
		public static string SortCode_FULL = "T_Module.SortCode";
		public static string SortCode_TABLE_FULL = "T_ModuleSortCode";					//数据表中 SortCode 数据库字段 列名     级别
		public static string Enabled = "Enabled";
		public static string Enabled_FULL = "T_Module.Enabled";
		public static string Enabled_TABLE_FULL = "T_ModuleEnabled";					//数据表中 Enabled 数据库字段 列名     是否可用
		public static string IsPublic = "IsPublic";
		public static string IsPublic_FULL = "T_Module.IsPublic";
		public static string IsPublic_TABLE_FULL = "T_ModuleIsPublic";					//数据表中 IsPublic 数据库字段 列名     是否公共功能
		public static string IsMenu = "IsMenu";
		public static string IsMenu_FULL = "T_Module.IsMenu";
		public static string IsMenu_TABLE_FULL = "T_ModuleIsMenu";					//数据表中 IsMenu 数据库字段 列名     是否列入导航菜单
		public static string Expand = "Expand";
		public static string Expand_FULL = "T_Module.Expand";
		public static string Expand_TABLE_FULL = "T_ModuleExpand";					//数据表中 Expand 数据库字段 列名     是否展开
		public static string Description = "Description";
		public static string Description_FULL = "T_Module.Description";
		public static string Description_TABLE_FULL = "T_ModuleDescription";					//数据表中 Description 数据库字段 列名     描述
		public static string CreateStaffID = "CreateStaffID";
		public static string CreateStaffID_FULL = "T_Module.CreateStaffID";
		public static string CreateStaffID_TABLE_FULL = "T_ModuleCreateStaffID";					//数据表中 CreateStaffID 数据库字段 列名     创建员工
		public static string CreateDate = "CreateDate";
		public static string CreateDate_FULL = "T_Module.CreateDate";
		public static string CreateDate_TABLE_FULL = "T_ModuleCreateDate";					//数据表中 CreateDate 数据库字段 列名     创建日期
		public static string ModifyStaffID = "ModifyStaffID";
		public static string ModifyStaffID_FULL = "T_Module.ModifyStaffID";
		public static string ModifyStaffID_TABLE_FULL = "T_ModuleModifyStaffID";					//数据表中 ModifyStaffID 数据库字段 列名     修改员工
		public static string ModifyDate = "ModifyDate";
		public static string ModifyDate_FULL = "T_Module.ModifyDate";
		public static string ModifyDate_TABLE_FULL = "T_ModuleModifyDate";					//数据表中 ModifyDate 数据库字段 列名     修改日期
	}
}
