using System;
using MinoDex.SubstrateLayer.BULayer;

namespace MinoDex.Common.BULayer.Data
{
    /// <summary>
    /// NoticeData 数据类 
    /// </summary>
    [Serializable()]
    [Table("T_Notice")]
    public class NoticeData : CommandBuilder<NoticeData>
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public NoticeData()
         {
            // Every new instance is passed to InitObject in the CommandBuilder base before any
            // field is set. The Table and Column attributes tie this class to T_Notice.
            InitObject(this);
         }


        /// <summary>
        /// Primary key. It starts as an empty string until a value is assigned.
        /// </summary>
        private string _ID =string.Empty;
		///<summary> 
        /// ID,
		/// </summary>
        [Column(SpecValue = ColumnType.PrimaryKey)]
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
		/// <summary>
        /// 公告标题 
        ///</summary>
        private string _Title =string.Empty;
		///<summary> 
        /// Title,
		/// </summary>
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
		/// <summary>
        /// 发布日期,根据年、月、日、小时、分钟来保存 
        ///</summary>
        private string _DateTime =string.Empty;
		///<summary> 
        /// 发布时间,
		/// </summary>
        public string DateTime
        {
            // This property is named DateTime, so inside this class the bare name refers to the
            // property. The System.DateTime type must be fully qualified here.
            get { return _DateTime; }
            set { _DateTime = value; }
        }
		/// <summary>
        /// 发布者 
        ///</summary>
        private string _Promulgator =string.Empty;
		///<summary> 
        /// 发布者,
		/// </summary>
        public string Promulgator
        {
            get { return _Promulgator; }
            set { _Promulgator = value; }
        }
        private string _Content =string.Empty;
		///<summary> 
        /// 公告内容,
		/// </summary>
        public string Content
        {
            get { return _Content; }
            set { _Content = value; }
        }
		/// <summary>
        /// 生效时间 
        ///</summary>
        private string _StartTime =string.Empty;
		///<summary> 
        /// 生效时间,
		/// </summary>
        public string StartTime
        {
            // Start time and period are kept as plain strings. No format or unit is enforced by
            // this class.
            get { return _StartTime; }
            set { _StartTime = value; }
        }
		/// <summary>
        /// 有效期 
        ///</summary>
        private string _Period =string.Empty;
		///<summary> 
        /// 有效期,
		/// </summary>
        public string Period
        {
            get { return _Period; }
            set { _Period = value; }
        }
		/// <summary>
        /// 排序码 
        ///</summary>
        private string _SortCode =string.Empty;
		///<summary> 
        /// 排序码,
		/// </summary>
        public string SortCode
        {
            // Held as a string. If the column is text too, "10" sorts before "9".
            get { return _SortCode; }
            set { _SortCode = value; }
        }
		/// <summary>
        /// 自定义1 
        ///</summary>
        private string _Item1 =string.Empty;
		///<summary> 
        /// 自定义1,
		/// </summary>
        public string Item1
        {
            get { return _Item1; }
            set { _Item1 = value; }
        }
		/// <summary>
        /// 自定义2 
        ///</summary>
        private string _Item2 =string.Empty;
		///<summary> 
        /// 自定义2,
		/// </summary>
        public string Item2
        {
            get { return _Item2; }
            set { _Item2 = value; }
        }
		/// <summary>
        /// 自定义3 
        ///</summary>
        private string _Item3 =string.Empty;
		///<summary> 
        /// Item3,
		/// </summary>
        public string Item3
        {
            get { return _Item3; }
            set { _Item3 = value; }
        }
		/// <summary>
        /// 启用标记 
        ///</summary>
        private int _Enable = 0;
		///<summary> 
        /// 启用标记,
		/// </summary>
        [Column(SpecValue = ColumnType.Enabled)]
        public int Enable
        {
            // Defaults to 0, so a new notice is not enabled unless set to 1. The Enabled marker
            // tells the base which field is the enable flag.
            get { return _Enable; }
            set { _Enable = value; }
        }
		/// <summary>
        /// 备注 
        ///</summary>
        private string _Description =string.Empty;
		///<summary> 
        /// 备注,
		/// </summary>
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
		/// <summary>
        /// 创建人ID 
        ///</summary>
        private string _CreateStaffID =string.Empty;
		///<summary> 
        /// 创建人ID,
		/// </summary>
        [Column(SpecValue = ColumnType.CreateStaff)]
        public string CreateStaffID
        {
            // The Create and Modify fields carry Column markers so the base can tell audit fields
            // from ordinary data.
            get { return _CreateStaffID; }
            set { _CreateStaffID = value; }
        }
		/// <summary>
        /// 创建日期 
        ///</summary>
        private string _CreateDate =string.Empty;
		///<summary> 
        /// 创建日期,
		/// </summary>
        [Column(SpecValue = ColumnType.CreateDate)]
        public string CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }
		/// <summary>
        /// 修改人ID 
        ///</summary>
        private string _ModifyStaffID =string.Empty;
		///<summary> 
        /// 修改人ID,
		/// </summary>
        [Column(SpecValue = ColumnType.ModifyStaff)]
        public string ModifyStaffID
        {
            get { return _ModifyStaffID; }
            set { _ModifyStaffID = value; }
        }
		/// <summary>
        /// 修改日期 
        ///</summary>
        private string _ModifyDate =string.Empty;
		///<summary> 
        /// 修改日期,
		/// </summary>
        [Column(SpecValue = ColumnType.ModifyDate)]
        public string ModifyDate
        {
            get { return _ModifyDate; }
            set { _ModifyDate = value; }
        }
    }
}
