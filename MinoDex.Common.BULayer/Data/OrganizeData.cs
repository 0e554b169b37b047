using System;
using MinoDex.SubstrateLayer.BULayer;

namespace MinoDex.Common.BULayer.Data
{
    /// <summary>
    /// OrganizeData 数据类 
    /// </summary>
    [Serializable()]
    [Table("T_Organize")]
    public class OrganizeData : CommandBuilder<OrganizeData>
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        public OrganizeData()
         {
            // Maps to T_Organize. The constructor passes the new instance to InitObject before any
            // field is set.
            InitObject(this);
         }


		/// <summary>
        /// 主键ID 
        ///</summary>
        private string _ID =string.Empty;
		///<summary> 
        /// 主键ID,
		/// </summary>
        [Column(SpecValue = ColumnType.PrimaryKey)]
        public string ID
        {
            // Primary key of the organisation. It is separate from Code, so an organisation can
            // change its code without changing its key.
            get { return _ID; }
            set { _ID = value; }
        }
		/// <summary>
        /// 机构代码 
        ///</summary>
        private string _Code =string.Empty;
		///<summary> 
        /// 机构代码,
		/// </summary>
        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }
        private string _ParentID =string.Empty;
		///<summary> 
        /// 父级机构,
		/// </summary>
        public string ParentID
        {
            // Holds the parent organisation's ID and forms the organisation tree. Empty means no
            // parent is set.
            get { return _ParentID; }
            set { _ParentID = value; }
        }
		/// <summary>
        /// 机构名称 
        ///</summary>
        private string _FullName =string.Empty;
		///<summary> 
        /// 机构名称,
		/// </summary>
        public string FullName
        {
            get { return _FullName; }
            set { _FullName = value; }
        }
		/// <summary>
        /// 主要负责人 
        ///</summary>
        private string _ManagerID =string.Empty;
		///<summary> 
        /// 该部门负责人ID,
		/// </summary>
        public string ManagerID
        {
            // ManagerID, DataManager, FaxManager and EmailManager each hold a staff ID, not a
            // name, as text.
            get { return _ManagerID; }
            set { _ManagerID = value; }
        }
		/// <summary>
        /// 联系电话 
        ///</summary>
        private string _Phone =string.Empty;
		///<summary> 
        /// 联系电话,
		/// </summary>
        public string Phone
        {
            // Phone, fax and email are free strings. No format is checked in this class.
            get { return _Phone; }
            set { _Phone = value; }
        }
		/// <summary>
        /// 数据负责人 
        ///</summary>
        private string _DataManager =string.Empty;
		///<summary> 
        /// 数据负责人ID,
		/// </summary>
        public string DataManager
        {
            get { return _DataManager; }
            set { _DataManager = value; }
        }
		/// <summary>
        /// 传真电话 
        ///</summary>
        private string _Fax =string.Empty;
		///<summary> 
        /// 传真,
		/// </summary>
        public string Fax
        {
            get { return _Fax; }
            set { _Fax = value; }
        }
		/// <summary>
        /// 传真负责人 
        ///</summary>
        private string _FaxManager =string.Empty;
		///<summary> 
        /// 传真负责人ID,
		/// </summary>
        public string FaxManager
        {
            get { return _FaxManager; }
            set { _FaxManager = value; }
        }
		/// <summary>
        /// 邮件负责人 
        ///</summary>
        private string _EmailManager =string.Empty;
		///<summary> 
        /// 邮箱负责人ID,
		/// </summary>
        public string EmailManager
        {
            get { return _EmailManager; }
            set { _EmailManager = value; }
        }
		/// <summary>
        /// 邮件 
        ///</summary>
        private string _DptEmail =string.Empty;
		///<summary> 
        /// 邮箱,
		/// </summary>
        public string DptEmail
        {
            get { return _DptEmail; }
            set { _DptEmail = value; }
        }
		/// <summary>
        /// 是否启用 
        ///</summary>
        private int _Enabled = 0;
		///<summary> 
        /// 是否启用,
		/// </summary>
        [Column(SpecValue = ColumnType.Enabled)]
        public int Enabled
        {
            // Defaults to 0, so a new organisation is not enabled unless set to 1. The Enabled
            // marker identifies this field to the base.
            get { return _Enabled; }
            set { _Enabled = value; }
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
            // Held as a string. If ordered as text, "10" sorts before "9".
            get { return _SortCode; }
            set { _SortCode = value; }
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
        private string _CreateStaffID =string.Empty;
		///<summary> 
        /// 创建人,
		/// </summary>
        [Column(SpecValue = ColumnType.CreateStaff)]
        public string CreateStaffID
        {
            // The CreateStaff, CreateDate, ModifyStaff and ModifyDate markers let the base
            // recognise these audit fields. The dates are strings.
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
