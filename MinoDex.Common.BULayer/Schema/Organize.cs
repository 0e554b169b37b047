/*
 * Maps the T_Organize table and its columns to string constants used to build SQL text. Each
 * column appears as the bare name, as T_Organize.Column, and as T_Organize followed directly by
 * the column name, as in T_OrganizeParentID. The columns cover an ID, a Code and a ParentID, plus
 * the name and the contact and manager fields Phone, Fax, DptEmail, ManagerID, DataManager,
 * FaxManager and EmailManager. They also include Enabled, SortCode, Description and the four audit
 * columns.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using MinoDex.SubstrateLayer.DALayer;

///实体映射语句
namespace MinoDex.Common.BULayer.Schema
{
	/// <summary>
	/// The labels above the fields carry other names, such as org_uuid or org_name; only the string
	/// values, such as ID and FullName, end up in queries. The fields are static and assignable, so
	/// one assignment changes the name for every later query in the process.
	/// </summary>
	public class Organize{
	   /// <summary>
	   /// The constructor does nothing; instances add nothing beyond the static members reached
	   /// through Organize.
	   /// </summary>
	   public Organize(){}
			//表名
			public static string TABLENAME = "T_Organize";
			//org_uuid
			public static string ID = "ID";
			//org_uuid
			public static string ID_FULL = "T_Organize.ID";
			//org_uuid
			public static string ID_TABLE_FULL = "T_OrganizeID";
			//org_code
			public static string Code = "Code";
			//org_code
			public static string Code_FULL = "T_Organize.Code";
			//org_code
			public static string Code_TABLE_FULL = "T_OrganizeCode";
			//org_supe_uuid
			public static string ParentID = "ParentID";
			//org_supe_uuid
			public static string ParentID_FULL = "T_Organize.ParentID";
			//org_supe_uuid
			public static string ParentID_TABLE_FULL = "T_OrganizeParentID";
			//org_name
			public static string FullName = "FullName";
			//org_name
			public static string FullName_FULL = "T_Organize.FullName";
			//org_name
			public static string FullName_TABLE_FULL = "T_OrganizeFullName";
			//org_manager
			public static string ManagerID = "ManagerID";
			//org_manager
			public static string ManagerID_FULL = "T_Organize.ManagerID";
			//org_manager
			public static string ManagerID_TABLE_FULL = "T_OrganizeManagerID";
			//org_phone
			public static string Phone = "Phone";
			//org_phone
			public static string Phone_FULL = "T_Organize.Phone";
			//org_phone
			public static string Phone_TABLE_FULL = "T_OrganizePhone";
			//org_dpt_manager
			public static string DataManager = "DataManager";
			//org_dpt_manager
			public static string DataManager_FULL = "T_Organize.DataManager";
			//org_dpt_manager
			public static string DataManager_TABLE_FULL = "T_OrganizeDataManager";
			//org_fax
			public static string Fax = "Fax";
			//org_fax
			public static string Fax_FULL = "T_Organize.Fax";
			//org_fax
			public static string Fax_TABLE_FULL = "T_OrganizeFax";
			//org_fax_manager
			public static string FaxManager = "FaxManager";
			//org_fax_manager
			public static string FaxManager_FULL = "T_Organize.FaxManager";
			//org_fax_manager
			public static string FaxManager_TABLE_FULL = "T_OrganizeFaxManager";
			//org_email_manager
			public static string EmailManager = "EmailManager";
			//org_email_manager
			public static string EmailManager_FULL = "T_Organize.EmailManager";
			//org_email_manager
			public static string EmailManager_TABLE_FULL = "T_OrganizeEmailManager";
			//org_dpt_email
			public static string DptEmail = "DptEmail";
			//org_dpt_email
			public static string DptEmail_FULL = "T_Organize.DptEmail";
			//org_dpt_email
			public static string DptEmail_TABLE_FULL = "T_OrganizeDptEmail";
			//isvalid
			public static string Enabled = "Enabled";
			//isvalid
			public static string Enabled_FULL = "T_Organize.Enabled";
			//isvalid
			public static string Enabled_TABLE_FULL = "T_OrganizeEnabled";
			//org_sort
			public static string SortCode = "SortCode";
			//org_sort
			public static string SortCode_FULL = "T_Organize.SortCode";
			//org_sort
			public static string SortCode_TABLE_FULL = "T_OrganizeSortCode";
			//org_remark
			public static string Description = "Description";
			//org_remark
			public static string Description_FULL = "T_Organize.Description";
			//org_remark
			public static string Description_TABLE_FULL = "T_OrganizeDescription";
			//org_createby
			public static string CreateStaffID = "CreateStaffID";
			//org_createby
			public static string CreateStaffID_FULL = "T_Organize.CreateStaffID";
			//org_createby
			public static string CreateStaffID_TABLE_FULL = "T_OrganizeCreateStaffID";
			//org_createon
			public static string CreateDate = "CreateDate";
			//org_createon
			public static string CreateDate_FULL = "T_Organize.CreateDate";
			//org_createon
			public static string CreateDate_TABLE_FULL = "T_OrganizeCreateDate";
			//org_modifiedby
			public static string ModifyStaffID = "ModifyStaffID";
			//org_modifiedby
			public static string ModifyStaffID_FULL = "T_Organize.ModifyStaffID";
			//org_modifiedby
			public static string ModifyStaffID_TABLE_FULL = "T_OrganizeModifyStaffID";
			//org_modifiedon
			public static string ModifyDate = "ModifyDate";
			//org_modifiedon
			public static string ModifyDate_FULL = "T_Organize.ModifyDate";
			//org_modifiedon
			public static string ModifyDate_TABLE_FULL = "T_OrganizeModifyDate";

	}
}
