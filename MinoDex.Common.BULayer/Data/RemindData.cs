using System;
using MinoDex.SubstrateLayer.BULayer;

namespace MinoDex.Common.BULayer.Data
{
    /// <summary>
    /// RemindData 数据类 
    /// </summary>
    [Serializable()]
    [Table("Remind")]
    public class RemindData : CommandBuilder<RemindData>
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public RemindData()
         {
            // Maps to the table "Remind", which has no T_ prefix, unlike the other tables here.
            // The new instance is passed to InitObject in the CommandBuilder base.
            InitObject(this);
         }


        /// <summary>
        /// Primary key, stored as text. It stays empty until assigned.
        /// </summary>
        private string _ID =string.Empty;
		///<summary> 
        /// 备忘Id,
		/// </summary>
        [Column(SpecValue = ColumnType.PrimaryKey)]
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        private string _Title =string.Empty;
		///<summary> 
        /// 备忘标题,
		/// </summary>
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        private string _Content =string.Empty;
		///<summary> 
        /// 备忘内容,
		/// </summary>
        public string Content
        {
            get { return _Content; }
            set { _Content = value; }
        }
        private string _Category =string.Empty;
		///<summary> 
        /// 备忘类型,
		/// </summary>
        public string Category
        {
            // Category is free text and this class does not restrict its values.
            get { return _Category; }
            set { _Category = value; }
        }
        private string _SortCode =string.Empty;
		///<summary> 
        /// 排序码,
		/// </summary>
        public string SortCode
        {
            // Held as a string. If ordered as text, "10" sorts before "9".
            get { return _SortCode; }
            set { _SortCode = value; }
        }
        private int _Enabled = 0;
		///<summary> 
        /// Enabled,
		/// </summary>
        [Column(SpecValue = ColumnType.Enabled)]
        public int Enabled
        {
            // Defaults to 0, so a new reminder is not enabled unless set to 1. The Enabled marker
            // identifies this field to the base.
            get { return _Enabled; }
            set { _Enabled = value; }
        }
		/// <summary>
        /// 创建人 
        ///</summary>
        private string _CreateStaffID =string.Empty;
		///<summary> 
        /// 创建人,
		/// </summary>
        [Column(SpecValue = ColumnType.CreateStaff)]
        public string CreateStaffID
        {
            // The CreateStaff, CreateDate, ModifyStaff and ModifyDate markers let the base
            // recognise these audit fields. The dates are kept as strings.
            get { return _CreateStaffID; }
            set { _CreateStaffID = value; }
        }
		/// <summary>
        /// 创建时间 
        ///</summary>
        private string _CreateDate =string.Empty;
		///<summary> 
        /// 创建时间,
		/// </summary>
        [Column(SpecValue = ColumnType.CreateDate)]
        public string CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }
		/// <summary>
        /// 最后修改者 
        ///</summary>
        private string _ModifyStaffID =string.Empty;
		///<summary> 
        /// 最后修改者,
		/// </summary>
        [Column(SpecValue = ColumnType.ModifyStaff)]
        public string ModifyStaffID
        {
            get { return _ModifyStaffID; }
            set { _ModifyStaffID = value; }
        }
		/// <summary>
        /// 最后修改时间 
        ///</summary>
        private string _ModifyDate =string.Empty;
		///<summary> 
        /// 最后修改时间,
		/// </summary>
        [Column(SpecValue = ColumnType.ModifyDate)]
        public string ModifyDate
        {
            get { return _ModifyDate; }
            set { _ModifyDate = value; }
        }
    }
}
