/*
 * Holds the name of table T_Comments and of each of its columns as public static strings, so SQL
 * can be assembled from named members. Each column gets three fields. The first is the bare name.
 * The _FULL field qualifies the name with its table, as in T_Comments.ID. The _TABLE_FULL field
 * runs the table and column names together with no separator. Every value is spelled out
 * literally, so renaming a column means editing all three strings together.
 */
namespace MinoDex.Common.BULayer.Schema
{
/// <summary>
/// Has no instance members; every member is a static string read through the class name.
/// </summary>
public class Comments
{
	//和表名 T_Comments 成对出现的常量
	public static string TABLENAME = "T_Comments";

	//和表名 T_Comments 成对出现的常量
	public static string ID = "ID";
	/// <summary>
	/// The dotted form keeps a column name unambiguous in SQL that refers to more than one table.
	/// </summary>
	public static string ID_FULL = "T_Comments.ID";
	/// <summary>
	/// Table and column are joined with no dot or other separator, giving T_CommentsID.
	/// </summary>
	public static string ID_TABLE_FULL = "T_CommentsID";

	//和表名 T_Comments 成对出现的常量
	public static string Code = "Code";
	public static string Code_FULL = "T_Comments.Code";
	public static string Code_TABLE_FULL = "T_CommentsCode";

	//和表名 T_Comments 成对出现的常量
	public static string Title = "Title";
	public static string Title_FULL = "T_Comments.Title";
	public static string Title_TABLE_FULL = "T_CommentsTitle";

	//和表名 T_Comments 成对出现的常量
	public static string RelationID = "RelationID";
	public static string RelationID_FULL = "T_Comments.RelationID";
	public static string RelationID_TABLE_FULL = "T_CommentsRelationID";

	//和表名 T_Comments 成对出现的常量
	public static string Category = "Category";
	public static string Category_FULL = "T_Comments.Category";
	public static string Category_TABLE_FULL = "T_CommentsCategory";

	//和表名 T_Comments 成对出现的常量
	public static string Content = "Content";
	public static string Content_FULL = "T_Comments.Content";
	public static string Content_TABLE_FULL = "T_CommentsContent";

	//和表名 T_Comments 成对出现的常量
	public static string author = "author";
	/// <summary>
	/// This column name is stored in lower case as author, and both derived forms keep that
	/// spelling.
	/// </summary>
	public static string author_FULL = "T_Comments.author";
	public static string author_TABLE_FULL = "T_Commentsauthor";

	//和表名 T_Comments 成对出现的常量
	public static string Email = "Email";
	public static string Email_FULL = "T_Comments.Email";
	public static string Email_TABLE_FULL = "T_CommentsEmail";

	//和表名 T_Comments 成对出现的常量
	public static string HomePage = "HomePage";
	public static string HomePage_FULL = "T_Comments.HomePage";
	public static string HomePage_TABLE_FULL = "T_CommentsHomePage";

	//和表名 T_Comments 成对出现的常量
	public static string IPaddress = "IPaddress";
	/// <summary>
	/// Spelled IPaddress with a lower-case a, and the derived forms keep that spelling.
	/// </summary>
	public static string IPaddress_FULL = "T_Comments.IPaddress";
	public static string IPaddress_TABLE_FULL = "T_CommentsIPaddress";

	//和表名 T_Comments 成对出现的常量
	public static string Enabled = "Enabled";
	public static string Enabled_FULL = "T_Comments.Enabled";
	public static string Enabled_TABLE_FULL = "T_CommentsEnabled";

	//和表名 T_Comments 成对出现的常量
	public static string SortCode = "SortCode";
	public static string SortCode_FULL = "T_Comments.SortCode";
	public static string SortCode_TABLE_FULL = "T_CommentsSortCode";

	//和表名 T_Comments 成对出现的常量
	public static string Description = "Description";
	public static string Description_FULL = "T_Comments.Description";
	public static string Description_TABLE_FULL = "T_CommentsDescription";

	//和表名 T_Comments 成对出现的常量
	public static string CreateStaffID = "CreateStaffID";
	public static string CreateStaffID_FULL = "T_Comments.CreateStaffID";
	public static string CreateStaffID_TABLE_FULL = "T_CommentsCreateStaffID";

	//和表名 T_Comments 成对出现的常量
	public static string CreateDate = "CreateDate";
	public static string CreateDate_FULL = "T_Comments.CreateDate";
	public static string CreateDate_TABLE_FULL = "T_CommentsCreateDate";

	//和表名 T_Comments 成对出现的常量
	public static string ModifyStaffID = "ModifyStaffID";
	public static string ModifyStaffID_FULL = "T_Comments.ModifyStaffID";
	public static string ModifyStaffID_TABLE_FULL = "T_CommentsModifyStaffID";

	//和表名 T_Comments 成对出现的常量
	public static string ModifyDate = "ModifyDate";
	public static string ModifyDate_FULL = "T_Comments.ModifyDate";
	public static string ModifyDate_TABLE_FULL = "T_CommentsModifyDate";
}
}
