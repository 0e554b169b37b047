/*
 * Names the T_Exception table and its columns as static strings, so SQL can be built without
 * writing names literally. Each column comes in three forms: the bare name, the table name and
 * column joined by a dot, and the table name and column joined with no separator, for example
 * StackTrace, T_Exception.StackTrace and T_ExceptionStackTrace. The fields are static but not
 * readonly, so any assignment changes the name for every user of the class.
 */
namespace MinoDex.Common.BULayer.Schema
{
    /// <summary>
    /// 程序执行异常表
    /// </summary>
    public class Exceptions
    {
        /// <summary>
        /// The constructor does nothing, because every member is static and is read through the
        /// class name.
        /// </summary>
        public Exceptions()
        {
        }

        ///表名
        public static string TABLENAME = "T_Exception";

        ///异常ID
        public static string ID = "ID";

        ///异常ID
        public static string ID_FULL = "T_Exception.ID";
        ///异常ID
        public static string ID_TABLE_FULL = "T_ExceptionID";

        ///程序参与者
        public static string StaffID = "StaffID";

        ///程序参与者
        public static string StaffID_FULL = "T_Exception.StaffID";
        ///程序参与者
        public static string StaffID_TABLE_FULL = "T_ExceptionStaffID";

        ///模块名
        public static string ModuleName = "ModuleName";

        ///模块名
        public static string ModuleName_FULL = "T_Exception.ModuleName";
        ///模块名
        public static string ModuleName_TABLE_FULL = "T_ExceptionModuleName";

        ///消息
        public static string Message = "Message";

        ///消息
        public static string Message_FULL = "T_Exception.Message";
        ///消息
        public static string Message_TABLE_FULL = "T_ExceptionMessage";

        ///来源
        public static string Source = "Source";

        ///来源
        public static string Source_FULL = "T_Exception.Source";
        ///来源
        public static string Source_TABLE_FULL = "T_ExceptionSource";

        ///追踪
        public static string StackTrace = "StackTrace";

        ///追踪
        public static string StackTrace_FULL = "T_Exception.StackTrace";
        ///追踪
        public static string StackTrace_TABLE_FULL = "T_ExceptionStackTrace";

        ///时间
        public static string CreateDate = "CreateDate";

        ///时间
        public static string CreateDate_FULL = "T_Exception.CreateDate";
        ///时间
        public static string CreateDate_TABLE_FULL = "T_ExceptionCreateDate";
    }

}
