using System;
using MinoDex.SubstrateLayer.BULayer;

namespace MinoDex.Common.BULayer.Data
{
    /// <summary>
    /// 关联关系表
    /// </summary>
    [Serializable()]
    [Table("T_Relation")]
    public class RelationData : CommandBuilder<RelationData>
    {
        /// <summary>
        /// A new instance starts with empty strings and zero integers. ID stays empty until
        /// assigned.
        /// </summary>
        private string _ID = string.Empty;
        private Int32 _ExcuteType = 0;
        private string _SourceTable = string.Empty;
        private string _TargetTable = string.Empty;
        private string _StrSQL = string.Empty;
        /// <summary>
        /// Held as Int32 and marked as the Enabled column. Values other than 0 and 1 are stored
        /// unchanged because the setter does not check them.
        /// </summary>
        private Int32 _Enabled = 0;
        private string _Description = string.Empty;
        private string _CreateStaff = string.Empty;

        /// <summary>
        /// 构造函数，实例化泛型对象
        /// </summary>
        public RelationData()
        {
            // Every instance passes itself to InitObject on construction, before any property is
            // set.
            InitObject(this);
        }


        /// <summary>
        ///  ID
        /// </summary>
        [Column(SpecValue = ColumnType.PrimaryKey)]
        public string ID
        {
            // The setters store values as given. Only the Column markings set ID, Enabled and
            // CreateStaff apart from the plain fields.
            get { return _ID; }
            set
            {
                _ID = value;
            }
        }

        /// <summary>
        ///执行点
        /// </summary>
        public Int32 ExcuteType
        {
            get { return _ExcuteType; }
            set
            {
                _ExcuteType = value;
            }
        }

        /// <summary>
        ///源表
        /// </summary>
        public string SourceTable
        {
            get { return _SourceTable; }
            set
            {
                _SourceTable = value;
            }
        }

        /// <summary>
        ///目标表
        /// </summary>
        public string TargetTable
        {
            get { return _TargetTable; }
            set
            {
                _TargetTable = value;
            }
        }

        /// <summary>
        ///语句
        /// </summary>
        public string StrSQL
        {
            get { return _StrSQL; }
            set
            {
                _StrSQL = value;
            }
        }

        /// <summary>
        ///有效性
        /// </summary>
        [Column(SpecValue = ColumnType.Enabled)]
        public Int32 Enabled
        {
            get { return _Enabled; }
            set
            {
                _Enabled = value;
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
        public string CreateStaff
        {
            get { return _CreateStaff; }
            set
            {
                _CreateStaff = value;
            }
        }
    }
}
