/*
 * Holds the T_Parameter table name and, for each column, three static string forms, so SQL can be
 * built from these names instead of literals. The column names match the properties of
 * ParameterData, which maps the same table.
 */
namespace MinoDex.Common.BULayer.Schema
{
    /// <summary>
    /// Has only static members, so an instance carries no state of its own.
    /// </summary>
    public class Parameter
    {
        public Parameter()
        {
        }
        /// <summary>
        /// These are plain static fields, not const or readonly, so assigning one changes the value
        /// for all code that reads it afterward.
        /// </summary>
        public static string TABLENAME = "T_Parameter";
        public static string ID = "ID";
        /// <summary>
        /// The _FULL form puts the table name and a dot before the column, as in "T_Parameter.ID".
        /// </summary>
        public static string ID_FULL = "T_Parameter.ID";
        /// <summary>
        /// The _TABLE_FULL form joins the table and column with no separator, as in
        /// "T_ParameterID", giving a single identifier.
        /// </summary>
        public static string ID_TABLE_FULL = "T_ParameterID";
        /// <summary>
        /// Each further column repeats the same three-name pattern.
        /// </summary>
        public static string CategoryID = "CategoryID";
        public static string CategoryID_FULL = "T_Parameter.CategoryID";
        public static string CategoryID_TABLE_FULL = "T_ParameterCategoryID";
        public static string FlagID = "FlagID";
        public static string FlagID_FULL = "T_Parameter.FlagID";
        public static string FlagID_TABLE_FULL = "T_ParameterFlagID";
        public static string FlagCode = "FlagCode";
        public static string FlagCode_FULL = "T_Parameter.FlagCode";
        public static string FlagCode_TABLE_FULL = "T_ParameterFlagCode";
        public static string FlagContent = "FlagContent";
        public static string FlagContent_FULL = "T_Parameter.FlagContent";
        public static string FlagContent_TABLE_FULL = "T_ParameterFlagContent";
        public static string Enabled = "Enabled";
        public static string Enabled_FULL = "T_Parameter.Enabled";
        public static string Enabled_TABLE_FULL = "T_ParameterEnabled";
        public static string SortCode = "SortCode";
        public static string SortCode_FULL = "T_Parameter.SortCode";
        public static string SortCode_TABLE_FULL = "T_ParameterSortCode";
        public static string Description = "Description";
        public static string Description_FULL = "T_Parameter.Description";
        public static string Description_TABLE_FULL = "T_ParameterDescription";
        public static string CreateStaffID = "CreateStaffID";
        public static string CreateStaffID_FULL = "T_Parameter.CreateStaffID";
        public static string CreateStaffID_TABLE_FULL = "T_ParameterCreateStaffID";
        public static string CreateDate = "CreateDate";
        public static string CreateDate_FULL = "T_Parameter.CreateDate";
        public static string CreateDate_TABLE_FULL = "T_ParameterCreateDate";
        public static string ModifyStaffID = "ModifyStaffID";
        public static string ModifyStaffID_FULL = "T_Parameter.ModifyStaffID";
        public static string ModifyStaffID_TABLE_FULL = "T_ParameterModifyStaffID";
        public static string ModifyDate = "ModifyDate";
        public static string ModifyDate_FULL = "T_Parameter.ModifyDate";
        public static string ModifyDate_TABLE_FULL = "T_ParameterModifyDate";
    }
}
