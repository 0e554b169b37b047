/*
 * Maps the T_ItemDetails table and its columns to string constants, so SQL text can be assembled
 * from these names rather than from literals. Each column comes in three forms: the bare name such
 * as Code, the table-qualified T_ItemDetails.Code, and T_ItemDetailsCode, which is the table name
 * run straight into the column name with no separator. The audit columns CreateStaffID,
 * CreateDate, ModifyStaffID, ModifyDate and the Enabled flag use the same names as the
 * RoleRightData properties.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MinoDex.SubstrateLayer.DALayer;

///实体映射语句
namespace MinoDex.Common.BULayer.Schema
{
	/// <summary>
	/// All members are static strings that are neither const nor readonly. Their values are shared
	/// across the process, and any assignment changes the text of every query built afterwards. The
	/// string value, not the label above it, is what reaches SQL: the field CategoryID holds
	/// "CategoryID" although its label reads ItemID, and Description holds "Description" under the
	/// label Remark. Besides ID, ParentID and CategoryID, the table has the flag columns
	/// IsCategory, IsInput, IsStatistic, CanEdit and CanDelete.
	/// </summary>
	public class ItemDetails{
	   /// <summary>
	   /// The empty constructor gives instances nothing to hold; members are reached through the
	   /// class name, as in ItemDetails.TABLENAME.
	   /// </summary>
	   public ItemDetails(){}
			//表名
			public static string TABLENAME = "T_ItemDetails";
			//ItemDetailID
			public static string ID = "ID";
			//ItemDetailID
			public static string ID_FULL = "T_ItemDetails.ID";
			//ItemDetailID
			public static string ID_TABLE_FULL = "T_ItemDetailsID";
			//ParentID
			public static string ParentID = "ParentID";
			//ParentID
			public static string ParentID_FULL = "T_ItemDetails.ParentID";
			//ParentID
			public static string ParentID_TABLE_FULL = "T_ItemDetailsParentID";
			//ItemID
			public static string CategoryID = "CategoryID";
			//ItemID
			public static string CategoryID_FULL = "T_ItemDetails.CategoryID";
			//ItemID
			public static string CategoryID_TABLE_FULL = "T_ItemDetailsCategoryID";
			//ItemCode
			public static string Code = "Code";
			//ItemCode
			public static string Code_FULL = "T_ItemDetails.Code";
			//ItemCode
			public static string Code_TABLE_FULL = "T_ItemDetailsCode";
			//ItemName
			public static string FullName = "FullName";
			//ItemName
			public static string FullName_FULL = "T_ItemDetails.FullName";
			//ItemName
			public static string FullName_TABLE_FULL = "T_ItemDetailsFullName";
			//Sort
			public static string SortCode = "SortCode";
			//Sort
			public static string SortCode_FULL = "T_ItemDetails.SortCode";
			//Sort
			public static string SortCode_TABLE_FULL = "T_ItemDetailsSortCode";
			//IsCategory
			public static string IsCategory = "IsCategory";
			//IsCategory
			public static string IsCategory_FULL = "T_ItemDetails.IsCategory";
			//IsCategory
			public static string IsCategory_TABLE_FULL = "T_ItemDetailsIsCategory";
			//IsInput
			public static string IsInput = "IsInput";
			//IsInput
			public static string IsInput_FULL = "T_ItemDetails.IsInput";
			//IsInput
			public static string IsInput_TABLE_FULL = "T_ItemDetailsIsInput";
			//IsStatistic
			public static string IsStatistic = "IsStatistic";
			//IsStatistic
			public static string IsStatistic_FULL = "T_ItemDetails.IsStatistic";
			//IsStatistic
			public static string IsStatistic_TABLE_FULL = "T_ItemDetailsIsStatistic";
			//IsValid
			public static string Enabled = "Enabled";
			//IsValid
			public static string Enabled_FULL = "T_ItemDetails.Enabled";
			//IsValid
			public static string Enabled_TABLE_FULL = "T_ItemDetailsEnabled";
			//CanEdit
			public static string CanEdit = "CanEdit";
			//CanEdit
			public static string CanEdit_FULL = "T_ItemDetails.CanEdit";
			//CanEdit
			public static string CanEdit_TABLE_FULL = "T_ItemDetailsCanEdit";
			//CanDelete
			public static string CanDelete = "CanDelete";
			//CanDelete
			public static string CanDelete_FULL = "T_ItemDetails.CanDelete";
			//CanDelete
			public static string CanDelete_TABLE_FULL = "T_ItemDetailsCanDelete";
			//Remark
			public static string Description = "Description";
			//Remark
			public static string Description_FULL = "T_ItemDetails.Description";
			//Remark
			public static string Description_TABLE_FULL = "T_ItemDetailsDescription";
			//CreateBy
			public static string CreateStaffID = "CreateStaffID";
			//CreateBy
			public static string CreateStaffID_FULL = "T_ItemDetails.CreateStaffID";
			//CreateBy
			public static string CreateStaffID_TABLE_FULL = "T_ItemDetailsCreateStaffID";
			//CreateOn
			public static string CreateDate = "CreateDate";
			//CreateOn
			public static string CreateDate_FULL = "T_ItemDetails.CreateDate";
			//CreateOn
			public static string CreateDate_TABLE_FULL = "T_ItemDetailsCreateDate";
			//ModifiedBy
			public static string ModifyStaffID = "ModifyStaffID";
			//ModifiedBy
			public static string ModifyStaffID_FULL = "T_ItemDetails.ModifyStaffID";
			//ModifiedBy
			public static string ModifyStaffID_TABLE_FULL = "T_ItemDetailsModifyStaffID";
			//ModifiedOn
			public static string ModifyDate = "ModifyDate";
			//ModifiedOn
			public static string ModifyDate_FULL = "T_ItemDetails.ModifyDate";
			//ModifiedOn
			public static string ModifyDate_TABLE_FULL = "T_ItemDetailsModifyDate";

	}
}
