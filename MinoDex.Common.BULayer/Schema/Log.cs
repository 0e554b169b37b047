namespace MinoDex.Common.BULayer.Schema
{
    /// <summary>
    /// Log 表集当前超类
    /// </summary>
    public class Log
    {
		/// <summary>
        /// 构造方法
        /// </summary> 
		public Log()
            {
        }
        /// <summary>
        /// 日志   
        /// </summary>
        public static string TABLENAME = "T_Log";
        /// <summary>
        /// ID   
        /// </summary>
        public static string ID = "ID";
        /// <summary>
        /// 带表日志   
        /// </summary>
        public static string ID_FULL = "T_Log.ID"; 
        /// <summary>
        /// ID
        /// </summary>
        public static string ID_TABLE_FULL = "T_LogID"; 
		/// <summary>
        /// 员工姓名   
        /// </summary>
        public static string StaffFullName = "StaffFullName";
        /// <summary>
        /// 带表日志   
        /// </summary>
        public static string StaffFullName_FULL = "T_Log.StaffFullName"; 
        /// <summary>
        /// 员工姓名
        /// </summary>
        public static string StaffFullName_TABLE_FULL = "T_LogStaffFullName"; 
		/// <summary>
        /// 模块ID   
        /// </summary>
        public static string ModuleID = "ModuleID";
        /// <summary>
        /// 带表日志   
        /// </summary>
        public static string ModuleID_FULL = "T_Log.ModuleID"; 
        /// <summary>
        /// 模块ID
        /// </summary>
        public static string ModuleID_TABLE_FULL = "T_LogModuleID"; 
		/// <summary>
        /// 模块名称   
        /// </summary>
        public static string ModuleFullName = "ModuleFullName";
        /// <summary>
        /// 带表日志   
        /// </summary>
        public static string ModuleFullName_FULL = "T_Log.ModuleFullName"; 
        /// <summary>
        /// 模块名称
        /// </summary>
        public static string ModuleFullName_TABLE_FULL = "T_LogModuleFullName"; 
		/// <summary>
        /// 操作标识   
        /// </summary>
        public static string FlagID = "FlagID";
        /// <summary>
        /// 带表日志   
        /// </summary>
        public static string FlagID_FULL = "T_Log.FlagID"; 
        /// <summary>
        /// 操作标识
        /// </summary>
        public static string FlagID_TABLE_FULL = "T_LogFlagID"; 
		/// <summary>
        /// 操作类型ID   
        /// </summary>
        public static string OperationID = "OperationID";
        /// <summary>
        /// 带表日志   
        /// </summary>
        public static string OperationID_FULL = "T_Log.OperationID"; 
        /// <summary>
        /// 操作类型ID
        /// </summary>
        public static string OperationID_TABLE_FULL = "T_LogOperationID"; 
		/// <summary>
        /// IP   
        /// </summary>
        public static string IPAddress = "IPAddress";
        /// <summary>
        /// 带表日志   
        /// </summary>
        public static string IPAddress_FULL = "T_Log.IPAddress"; 
        /// <summary>
        /// IP
        /// </summary>
        public static string IPAddress_TABLE_FULL = "T_LogIPAddress"; 
		/// <summary>
        /// 排序码   
        /// </summary>
        public static string SortCode = "SortCode";
        /// <summary>
        /// 带表日志   
        /// </summary>
        public static string SortCode_FULL = "T_Log.SortCode"; 
        /// <summary>
        /// 排序码
        /// </summary>
        public static string SortCode_TABLE_FULL = "T_LogSortCode"; 
		/// <summary>
        /// 备注   
        /// </summary>
        public static string Description = "Description";
        /// <summary>
        /// 带表日志   
        /// </summary>
        public static string Description_FULL = "T_Log.Description"; 
        /// <summary>
        /// 备注
        /// </summary>
        public static string Description_TABLE_FULL = "T_LogDescription"; 
		/// <summary>
        /// 创建人ID   
        /// </summary>
        public static string CreateStaffID = "CreateStaffID";
        /// <summary>
        /// 带表日志   
        /// </summary>
        public static string CreateStaffID_FULL = "T_Log.CreateStaffID"; 
        /// <summary>
        /// 创建人ID
        /// </summary>
        public static string CreateStaffID_TABLE_FULL = "T_LogCreateStaffID"; 
		/// <summary>
        /// 创建日期   
        /// </summary>
        public static string CreateDate = "CreateDate";
        /// <summary>
        /// 带表日志   
        /// </summary>
        public static string CreateDate_FULL = "T_Log.CreateDate"; 
        /// <summary>
        /// 创建日期
        /// </summary>
        public static string CreateDate_TABLE_FULL = "T_LogCreateDate"; 
		/// <summary>
        /// 修改人ID   
        /// </summary>
        public static string ModifyStaffID = "ModifyStaffID";
        /// <summary>
        /// 带表日志   
        /// </summary>
        public static string ModifyStaffID_FULL = "T_Log.ModifyStaffID"; 
        /// <summary>
        /// 修改人ID
        /// </summary>
        public static string ModifyStaffID_TABLE_FULL = "T_LogModifyStaffID"; 
		/// <summary>
        /// 修改日期   
        /// </summary>
        public static string ModifyDate = "ModifyDate";
        /// <summary>
        /// 带表日志   
        /// </summary>
        public static string ModifyDate_FULL = "T_Log.ModifyDate"; 
        /// <summary>
        /// 修改日期
        /// </summary>
        public static string ModifyDate_TABLE_FULL = "T_LogModifyDate"; 
        }
}
