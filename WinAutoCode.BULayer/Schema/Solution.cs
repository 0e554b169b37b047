/*
 * Holds the names of the Solution table and its columns as public static strings, so SQL text and
 * DataRow lookups can name them from one place. Each column has three forms: the bare name, the
 * name qualified by its table ("Solution.ID"), and table and column run together with no separator
 * ("SolutionID"). The fields are neither const nor readonly, so a reassignment changes the text
 * that every later reader sees.
 */
namespace WinAutoCode.BULayer.Schema
{
	/// <summary>
	///	表数据对象：Solution 对应数据库表 Solution
	/// </summary>
	public class Solution
	{
		/// <summary>
		///初始化一个表数据对象 Solution
		/// </summary>
		public Solution()
		{
		}

		///<summary>
		/// 表名
		///</summary>
		public static string TABLENAME = "Solution";
		///<summary>
		/// 字段：ID 对应数据库表字段说明为：
		///</summary>
		public static string ID = "ID";
		/// <summary>
		/// This is the form for a column named with its table, as RssGroupManager.Search does with
		/// the RssGroup _FULL names in its SELECT list.
		/// </summary>
		public static string ID_FULL = "Solution.ID";
		/// <summary>
		/// This is plain concatenation with no dot: table "Solution" and column "ID" give
		/// "SolutionID".
		/// </summary>
		public static string ID_TABLE_FULL = "SolutionID";
		///<summary>
		/// 字段：FullName 对应数据库表字段说明为：解决方案名称
		///</summary>
		public static string FullName = "FullName";
		public static string FullName_FULL = "Solution.FullName";
		public static string FullName_TABLE_FULL = "SolutionFullName";
		///<summary>
		/// 字段：Remark 对应数据库表字段说明为：备注
		///</summary>
		public static string Remark = "Remark";
		/// <summary>
		/// Each _FULL and _TABLE_FULL text spells "Solution" itself, so changing TABLENAME alone
		/// leaves these entries naming the old table.
		/// </summary>
		public static string Remark_FULL = "Solution.Remark";
		public static string Remark_TABLE_FULL = "SolutionRemark";
		///<summary>
		/// 字段：DBType 对应数据库表字段说明为：数据库类型
		///</summary>
		public static string DBType = "DBType";
		public static string DBType_FULL = "Solution.DBType";
		public static string DBType_TABLE_FULL = "SolutionDBType";
		///<summary>
		/// 字段：DBServer 对应数据库表字段说明为：服务器名称
		///</summary>
		public static string DBServer = "DBServer";
		public static string DBServer_FULL = "Solution.DBServer";
		public static string DBServer_TABLE_FULL = "SolutionDBServer";
		///<summary>
		/// 字段：DataBase 对应数据库表字段说明为：数据库名称
		///</summary>
		public static string DataBase = "DataBase";
		public static string DataBase_FULL = "Solution.DataBase";
		public static string DataBase_TABLE_FULL = "SolutionDataBase";
		///<summary>
		/// 字段：DBUser 对应数据库表字段说明为：数据库用户名
		///</summary>
		public static string DBUser = "DBUser";
		public static string DBUser_FULL = "Solution.DBUser";
		public static string DBUser_TABLE_FULL = "SolutionDBUser";
		///<summary>
		/// 字段：DBPwd 对应数据库表字段说明为：数据库密码
		///</summary>
		public static string DBPwd = "DBPwd";
		/// <summary>
		/// Only the column name is held here; no password or connection value is stored in this
		/// class.
		/// </summary>
		public static string DBPwd_FULL = "Solution.DBPwd";
		public static string DBPwd_TABLE_FULL = "SolutionDBPwd";
		///<summary>
		/// 字段：NameSpace 对应数据库表字段说明为：命名空间
		///</summary>
		public static string NameSpace = "NameSpace";
		public static string NameSpace_FULL = "Solution.NameSpace";
		public static string NameSpace_TABLE_FULL = "SolutionNameSpace";
		///<summary>
		/// 字段：SaveDir 对应数据库表字段说明为：保存地址
		///</summary>
		public static string SaveDir = "SaveDir";
		/// <summary>
		/// SaveDir, CreateBUDir and CreateUIDir name the columns that hold paths; the constants
		/// carry the column names, not the paths.
		/// </summary>
		public static string SaveDir_FULL = "Solution.SaveDir";
		public static string SaveDir_TABLE_FULL = "SolutionSaveDir";
		///<summary>
		/// 字段：CreateBUDir 对应数据库表字段说明为：BU层保存地址
		///</summary>
		public static string CreateBUDir = "CreateBUDir";
		public static string CreateBUDir_FULL = "Solution.CreateBUDir";
		public static string CreateBUDir_TABLE_FULL = "SolutionCreateBUDir";
		///<summary>
		/// 字段：CreateUIDir 对应数据库表字段说明为：UI层保存地址
		///</summary>
		public static string CreateUIDir = "CreateUIDir";
		public static string CreateUIDir_FULL = "Solution.CreateUIDir";
		public static string CreateUIDir_TABLE_FULL = "SolutionCreateUIDir";
		///<summary>
		/// 字段：DataClassName 对应数据库表字段说明为：DA层类名
		///</summary>
		public static string DataClassName = "DataClassName";
		/// <summary>
		/// DataClassName through EditClassName follow the same three-form pattern, and only the
		/// column text differs.
		/// </summary>
		public static string DataClassName_FULL = "Solution.DataClassName";
		public static string DataClassName_TABLE_FULL = "SolutionDataClassName";
		///<summary>
		/// 字段：SchemaClassName 对应数据库表字段说明为：DS层类名
		///</summary>
		public static string SchemaClassName = "SchemaClassName";
		public static string SchemaClassName_FULL = "Solution.SchemaClassName";
		public static string SchemaClassName_TABLE_FULL = "SolutionSchemaClassName";
		///<summary>
		/// 字段：ManagerClassName 对应数据库表字段说明为：BU层类名
		///</summary>
		public static string ManagerClassName = "ManagerClassName";
		public static string ManagerClassName_FULL = "Solution.ManagerClassName";
		public static string ManagerClassName_TABLE_FULL = "SolutionManagerClassName";
		///<summary>
		/// 字段：SearchClassName 对应数据库表字段说明为：UI列表
		///</summary>
		public static string SearchClassName = "SearchClassName";
		public static string SearchClassName_FULL = "Solution.SearchClassName";
		public static string SearchClassName_TABLE_FULL = "SolutionSearchClassName";
		///<summary>
		/// 字段：EditClassName 对应数据库表字段说明为：UI编辑
		///</summary>
		public static string EditClassName = "EditClassName";
		public static string EditClassName_FULL = "Solution.EditClassName";
		public static string EditClassName_TABLE_FULL = "SolutionEditClassName";
		///<summary>
		/// 字段：ClassDelFiled 对应数据库表字段说明为：表类前缀
		///</summary>
		public static string ClassDelFiled = "ClassDelFiled";
		/// <summary>
		/// All three forms use the spelling "ClassDelFiled", so any code naming this column must
		/// use exactly that text to match.
		/// </summary>
		public static string ClassDelFiled_FULL = "Solution.ClassDelFiled";
		public static string ClassDelFiled_TABLE_FULL = "SolutionClassDelFiled";
		
	}
}
