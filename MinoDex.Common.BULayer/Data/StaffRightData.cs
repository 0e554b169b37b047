/*
 * Holds one staff-to-module rights row as a serializable object tied by attribute to table
 * T_StaffRight, each column a plain property over a private field. Column attributes with
 * ColumnType values tag the primary key, enabled flag and creator and modifier columns, while
 * STAFFID and MODULEID carry no tag; how the tags are used rests with the CommandBuilder base
 * type.
 */
using System;
using MinoDex.SubstrateLayer.BULayer;

namespace MinoDex.Common.BULayer.Data
{
    /// <summary>
    /// Description of StaffRightData.
    /// </summary>
    [Serializable]
    [Table("T_StaffRight")]
    public class StaffRightData : CommandBuilder<StaffRightData>
    {
        #region 构造方法
        /// <summary>
        /// 初始化类<see cref="StaffRightData"/>的新实例。
        /// </summary>
        public StaffRightData()
        {       
            // InitObject receives this instance while every field still holds its initializer
            // value, because field initializers run before the constructor body.
            InitObject(this);
        }
        #endregion
        //成员变量
        string _ID = string.Empty;
        string _STAFFID = string.Empty;
        string _MODULEID = string.Empty;
        /// <summary>
        /// Enabled starts at 0, and nothing here limits it to 0 or 1, so any integer set is kept.
        /// </summary>
        int _Enabled = 0;
        string _CreateStaffID = string.Empty;
        /// <summary>
        /// Both dates are stored as strings with no parsing or format check.
        /// </summary>
        string _CreateDate = string.Empty;
        string _ModifyStaffID = string.Empty;
        string _ModifyDate = string.Empty;

        #region 公共属性

        /// <summary>
        /// ID
        /// </summary>
		[Column(SpecValue = ColumnType.PrimaryKey)]
        public string ID
        {
            get { return _ID; }
            set
            {
                // Setters store the value unchecked, so assigning null replaces the empty default
                // and a later get returns null.
                _ID = value;
            }
        }
        /// <summary>
        /// 职员ID
        /// </summary>
        
        public string STAFFID
        {
            get { return _STAFFID; }
            set
            {
                _STAFFID = value;
            }
        }
        /// <summary>
        /// 模块ID
        /// </summary>
        
        public string MODULEID
        {
            get { return _MODULEID; }
            set
            {
                _MODULEID = value;
            }
        }
        /// <summary>
        /// 有效标志
        /// </summary>
        [Column(SpecValue = ColumnType.Enabled)]
        public int Enabled
        {
            get { return _Enabled; }
            set
            {
                _Enabled = value;
            }
        }
        /// <summary>
        /// 建立人ID
        /// </summary>
        [Column(SpecValue = ColumnType.CreateStaff)]
        public string CreateStaffID
        {
            get { return _CreateStaffID; }
            set
            {
                _CreateStaffID = value;
            }
        }
        /// <summary>
        /// 建立日期
        /// </summary>
        [Column(SpecValue = ColumnType.CreateDate)]
        public string CreateDate
        {
            get { return _CreateDate; }
            set
            {
                _CreateDate = value;
            }
        }
        /// <summary>
        /// 修改人ID
        /// </summary>
        [Column(SpecValue = ColumnType.ModifyStaff)]
        public string ModifyStaffID
        {
            get { return _ModifyStaffID; }
            set
            {
                _ModifyStaffID = value;
            }
        }
        /// <summary>
        /// 修改日期
        /// </summary>
        [Column(SpecValue = ColumnType.ModifyDate)]
        public string ModifyDate
        {
            get { return _ModifyDate; }
            set
            {
                _ModifyDate = value;
            }
        }
        #endregion
    }
    
}
