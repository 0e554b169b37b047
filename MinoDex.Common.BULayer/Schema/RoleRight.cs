/*
 * Provides the table name T_RoleRight and the names of its columns as static strings, which code
 * can use in place of typed literals. Every column appears in three forms that follow one pattern:
 * the bare name, the name qualified with the table and a dot, and the table name joined straight
 * onto the column with no separator. All members are static, so the class is used through its type
 * name, and its constructor does nothing. The XML comments record each column's SQL type and size,
 * such as UniqueIdentifier(16) for ROLEID and MODULEID, and Bit(2) for Enabled.
 */
using System;
namespace MinoDex.Common.BULayer.Schema
{
	/// <summary>
	/// Each qualified value is written out as a literal rather than built from TABLENAME, so
	/// renaming the table means editing TABLENAME and every _FULL and _TABLE_FULL string by hand.
	/// For example, ROLEID_FULL is "T_RoleRight" + "." + "ROLEID" = "T_RoleRight.ROLEID", while
	/// ROLEID_TABLE_FULL leaves out the dot and gives "T_RoleRightROLEID". The fields are static
	/// but neither readonly nor const, so assigning to one changes the value every user in the
	/// process sees. ID is the only column whose comment marks it as identity.
	/// </summary>
	public class RoleRight
	{ 
 
		/// <summary>  
		/// RoleRight <br></br> 
		/// </summary> 
		public RoleRight() { }
 
        /// <summary>  
        /// T_RoleRight<br></br> 
        /// </summary> 
        public static string TABLENAME = "T_RoleRight"; 

        
        /// <summary>  
        /// ID<br></br>UniqueIdentifier(16) identity<br></br> 
        /// </summary> 
        public static string ID = "ID"; 
 
        /// <summary>  
        /// RoleRight.ID<br></br>UniqueIdentifier(16) identity<br></br> 
        /// </summary> 
        public static string ID_FULL = "T_RoleRight.ID"; 
        
		/// <summary>  
        /// T_RoleRightID<br></br>UniqueIdentifier(16) identity<br></br> 
        /// </summary> 
        public static string ID_TABLE_FULL = "T_RoleRightID";


        /// <summary>  
        /// ROLEID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string ROLEID = "ROLEID"; 
 
        /// <summary>  
        /// RoleRight.ROLEID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string ROLEID_FULL = "T_RoleRight.ROLEID"; 
        
		/// <summary>  
        /// T_RoleRightROLEID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string ROLEID_TABLE_FULL = "T_RoleRightROLEID";


        /// <summary>  
        /// MODULEID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string MODULEID = "MODULEID"; 
 
        /// <summary>  
        /// RoleRight.MODULEID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string MODULEID_FULL = "T_RoleRight.MODULEID"; 
        
		/// <summary>  
        /// T_RoleRightMODULEID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string MODULEID_TABLE_FULL = "T_RoleRightMODULEID";


        /// <summary>  
        /// Enabled<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string Enabled = "Enabled"; 
 
        /// <summary>  
        /// RoleRight.Enabled<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string Enabled_FULL = "T_RoleRight.Enabled"; 
        
		/// <summary>  
        /// T_RoleRightEnabled<br></br>Bit(2)<br></br> 
        /// </summary> 
        public static string Enabled_TABLE_FULL = "T_RoleRightEnabled";


        /// <summary>  
        /// CreateStaffID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string CreateStaffID = "CreateStaffID"; 
 
        /// <summary>  
        /// RoleRight.CreateStaffID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string CreateStaffID_FULL = "T_RoleRight.CreateStaffID"; 
        
		/// <summary>  
        /// T_RoleRightCreateStaffID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string CreateStaffID_TABLE_FULL = "T_RoleRightCreateStaffID";


        /// <summary>  
        /// CreateDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string CreateDate = "CreateDate"; 
 
        /// <summary>  
        /// RoleRight.CreateDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string CreateDate_FULL = "T_RoleRight.CreateDate"; 
        
		/// <summary>  
        /// T_RoleRightCreateDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string CreateDate_TABLE_FULL = "T_RoleRightCreateDate";


        /// <summary>  
        /// ModifyStaffID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string ModifyStaffID = "ModifyStaffID"; 
 
        /// <summary>  
        /// RoleRight.ModifyStaffID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string ModifyStaffID_FULL = "T_RoleRight.ModifyStaffID"; 
        
		/// <summary>  
        /// T_RoleRightModifyStaffID<br></br>UniqueIdentifier(16)<br></br> 
        /// </summary> 
        public static string ModifyStaffID_TABLE_FULL = "T_RoleRightModifyStaffID";


        /// <summary>  
        /// ModifyDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string ModifyDate = "ModifyDate"; 
 
        /// <summary>  
        /// RoleRight.ModifyDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string ModifyDate_FULL = "T_RoleRight.ModifyDate"; 
        
		/// <summary>  
        /// T_RoleRightModifyDate<br></br>DateTime(8)<br></br> 
        /// </summary> 
        public static string ModifyDate_TABLE_FULL = "T_RoleRightModifyDate";

	}
}
