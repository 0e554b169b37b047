using System;
using MinoDex.SubstrateLayer.BULayer;

namespace MinoDex.Common.BULayer.Data
{
    /// <summary>
    /// ExceptionData 数据类 
    /// </summary>
    [Serializable()]
    [Table("T_Exception")]
    public class ExceptionData : CommandBuilder<ExceptionData>
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public ExceptionData()
         {
            // The constructor passes the new instance to InitObject. The Table attribute maps the
            // class to T_Exception.
            InitObject(this);
         }


        private string _ID =string.Empty;
		///<summary> 
        /// 主键ID,
		/// </summary>
        [Column(SpecValue = ColumnType.PrimaryKey)]
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        /// <summary>
        /// One row per logged exception. LogException fills every field; ModuleName is whatever
        /// the caller passed and may be empty.
        /// </summary>
        private string _StaffID =string.Empty;
		///<summary> 
        /// 工作人员编号,
		/// </summary>
        public string StaffID
        {
            get { return _StaffID; }
            set { _StaffID = value; }
        }
		/// <summary>
        /// 默认空 
        ///</summary>
        private string _ModuleName =string.Empty;
		///<summary> 
        /// 模块名称,
		/// </summary>
        public string ModuleName
        {
            get { return _ModuleName; }
            set { _ModuleName = value; }
        }
        private string _Message =string.Empty;
		///<summary> 
        /// 异常错误信息,
		/// </summary>
        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }
        private string _Source =string.Empty;
		///<summary> 
        /// 异常发生程序集的名字或者是对象名,
		/// </summary>
        public string Source
        {
            // Taken from Exception.Source and Exception.StackTrace, either of which can be null
            // when an exception was never thrown.
            get { return _Source; }
            set { _Source = value; }
        }
        private string _StackTrace =string.Empty;
		///<summary> 
        /// 引发异常的方法调用堆栈的表示形式,
		/// </summary>
        public string StackTrace
        {
            get { return _StackTrace; }
            set { _StackTrace = value; }
        }
		/// <summary>
        /// 记录日志的时间 
        ///</summary>
        private string _CreateDate =string.Empty;
		///<summary> 
        /// 日志记录时间,
		/// </summary>
        [Column(SpecValue = ColumnType.CreateDate)]
        public string CreateDate
        {
            // Set from database time at insert, not from the application clock.
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }
    }
}
