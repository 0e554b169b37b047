/*
 * Maps one row of the T_Roles table onto an object. Each private field backs one property, and
 * Column attributes mark which property is the primary key and which hold the enabled flag and the
 * staff and dates of creation and modification. The constructor hands the new instance to
 * InitObject from the CommandBuilder<RolesData> base. String fields start as empty strings and
 * Enabled starts at 0, so a newly built object has no null string fields before anything is set.
 */
using System;

using MinoDex.SubstrateLayer.BULayer;
using MinoDex.SubstrateLayer.DALayer;

namespace MinoDex.Common.BULayer.Data
{
    /// <summary>
    /// 角色资料表
    /// </summary>
    [Serializable()]
    [Table("T_Roles")]
    public class RolesData : CommandBuilder<RolesData>
    {
        private string _ID = string.Empty;
        private string _FullName = string.Empty;
        /// <summary>
        /// Held as int and marked as the Enabled column. The setter stores any value unchanged.
        /// </summary>
        private int _Enabled = 0;
        private string _SortCode = string.Empty;
        private string _Description = string.Empty;
        private string _CreateStaffID = string.Empty;
        /// <summary>
        /// Creation and modification dates are kept as strings rather than DateTime, and their
        /// setters check no format, so whatever text is assigned is stored as is.
        /// </summary>
        private string _CreateDate = string.Empty;
        private string _ModifyStaffID = string.Empty;
        private string _ModifyDate = string.Empty;
        /// <summary>
        /// 构造函数，实例化泛型对象
        /// </summary>
        public RolesData()
        {
            // Field initializers have already run when this body executes, so InitObject sees the
            // empty-string and zero defaults rather than nulls.
            InitObject(this);
        }

        /// <summary>
        ///  角色ID
        /// </summary>
        [Column(SpecValue = ColumnType.PrimaryKey)]
        public string ID
        {
            get { return _ID; }
            set
            {
                // ID carries the PrimaryKey mark through its attribute, but the setter accepts any
                // value, including null or an empty string, without a check.
                _ID = value;
            }
        }

        /// <summary>
        ///角色名称
        /// </summary>
        public string FullName
        {
            get { return _FullName; }
            set
            {
                _FullName = value;
            }
        }

        /// <summary>
        ///可用否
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
        ///排序码
        /// </summary>
        public string SortCode
        {
            get { return _SortCode; }
            set
            {
                _SortCode = value;
            }
        }

        /// <summary>
        ///说明
        /// </summary>
        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
            }
        }

        /// <summary>
        ///创建人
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
        ///创建日期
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
        ///修改人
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
        ///修改日期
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
    }
}
