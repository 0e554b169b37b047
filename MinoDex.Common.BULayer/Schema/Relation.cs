/*
 * Names the T_Relation table and the same eight columns that RelationData exposes as properties,
 * as static strings. Each column appears in three forms: the bare name, the name prefixed by
 * T_Relation and a dot, and the table name and column joined with no separator, for example
 * SourceTable, T_Relation.SourceTable and T_RelationSourceTable. The fields are static and not
 * readonly, so an assignment anywhere changes the name for all code that reads it.
 */
namespace MinoDex.Common.BULayer.Schema
{
    /// <summary>
    /// 关联关系表
    /// </summary>
    public class Relation
    {
        /// <summary>
        /// The empty constructor is never needed, because every member is static and is read
        /// through the class name.
        /// </summary>
        public Relation()
        {
        }

        ///表名
        public static string TABLENAME = "T_Relation";

        ///ID
        public static string ID = "ID";

        ///ID
        public static string ID_FULL = "T_Relation.ID";
        ///ID
        public static string ID_TABLE_FULL = "T_RelationID";

        ///执行点
        public static string ExcuteType = "ExcuteType";

        ///执行点
        public static string ExcuteType_FULL = "T_Relation.ExcuteType";
        ///执行点
        public static string ExcuteType_TABLE_FULL = "T_RelationExcuteType";

        ///源表
        public static string SourceTable = "SourceTable";

        ///源表
        public static string SourceTable_FULL = "T_Relation.SourceTable";
        ///源表
        public static string SourceTable_TABLE_FULL = "T_RelationSourceTable";

        ///目标表
        public static string TargetTable = "TargetTable";

        ///目标表
        public static string TargetTable_FULL = "T_Relation.TargetTable";
        ///目标表
        public static string TargetTable_TABLE_FULL = "T_RelationTargetTable";

        ///语句
        public static string StrSQL = "StrSQL";

        ///语句
        public static string StrSQL_FULL = "T_Relation.StrSQL";
        ///语句
        public static string StrSQL_TABLE_FULL = "T_RelationStrSQL";

        ///有效性
        public static string Enabled = "Enabled";

        ///有效性
        public static string Enabled_FULL = "T_Relation.Enabled";
        ///有效性
        public static string Enabled_TABLE_FULL = "T_RelationEnabled";

        ///说明
        public static string Description = "Description";

        ///说明
        public static string Description_FULL = "T_Relation.Description";
        ///说明
        public static string Description_TABLE_FULL = "T_RelationDescription";

        ///创建人
        public static string CreateStaff = "CreateStaff";

        ///创建人
        public static string CreateStaff_FULL = "T_Relation.CreateStaff";
        ///创建人
        public static string CreateStaff_TABLE_FULL = "T_RelationCreateStaff";
    }
}
