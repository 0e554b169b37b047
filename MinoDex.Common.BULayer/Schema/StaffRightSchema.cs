/*
 * Holds column-name strings for the T_Staff right table in three forms: the bare name, the name
 * qualified with the table as Table.Column, and the table name directly followed by the column.
 * The derived forms are built once when the type is first used.
 */
namespace MinoDex.Common.BULayer.Schema
{
    /// <summary>
    /// 员工权限
    /// </summary>
    public class StaffRightSchema
    {

        public static string TABLENAME = "T_StaffRight";

        /// <summary>
        /// 编号
        /// </summary>
        public static string ID = "ID";
        /// <summary>
        /// Example: T_StaffRight.ID, usable in SQL where columns from joined tables would clash.
        /// </summary>
        public static string ID_FULL = TABLENAME + ".ID";
        /// <summary>
        /// Example: T_StaffRightID, with no separator between table and column.
        /// </summary>
        public static string ID_TABLE_FULL = TABLENAME + "ID";

        /// <summary>
        /// 员工编号
        /// </summary>
        public static string STAFFID = "STAFFID";
        /// <summary>
        /// Built from TABLENAME during type initialization, so assigning TABLENAME later does not
        /// change this value.
        /// </summary>
        public static string STAFFID_FULL = TABLENAME + ".STAFFID";
        public static string STAFFID_TABLE_FULL = TABLENAME + "STAFFID";

        /// <summary>
        /// 模块编号
        /// </summary>
        public static string MODULEID = "MODULEID";
        public static string MODULEID_FULL = TABLENAME + ".MODULEID";
        public static string MODULEID_TABLE_FULL = TABLENAME + "MODULEID";

        /// <summary>
        /// 有效性
        /// </summary>
        public static string Enabled = "Enabled";
        public static string Enabled_FULL = TABLENAME + ".Enabled";
        public static string Enabled_TABLE_FULL = TABLENAME + "Enabled";


        /// <summary>
        /// 创建人
        /// </summary>
        public static string CreateStaffID = "CreateStaffID";
        public static string CreateStaffID_FULL = TABLENAME + ".CreateStaffID";
        public static string CreateStaffID_TABLE_FULL = TABLENAME + "CreateStaffID";

        /// <summary>
        /// 创建日期
        /// </summary>
        public static string CreateDate = "CreateDate";
        public static string CreateDate_FULL = TABLENAME + ".CreateDate";
        public static string CreateDate_TABLE_FULL = TABLENAME + "CreateDate";

        /// <summary>
        /// 修改人
        /// </summary>
        public static string ModifyStaffID = "ModifyStaffID";
        public static string ModifyStaffID_FULL = TABLENAME + ".ModifyStaffID";
        public static string ModifyStaffID_TABLE_FULL = TABLENAME + "ModifyStaffID";


        /// <summary>
        /// 修改日期
        /// </summary>
        public static string ModifyDate = "ModifyDate";
        public static string ModifyDate_FULL = TABLENAME + ".ModifyDate";
        public static string ModifyDate_TABLE_FULL = TABLENAME + "ModifyDate";



    }
}
