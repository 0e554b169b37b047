/*
 * Holds per-member mapping metadata: the column name, the member type, the owning type, a
 * referenced entity type and flags for special columns. Concrete subclasses fill these fields and
 * implement reading and writing the member on an entity.
 */
using System;

namespace MinoDex.SubstrateLayer.BULayer
{
    /// <summary>
    /// 字段映射类
    /// </summary>
    [Serializable]
    public abstract class MapField
    {
        protected MapField()
        {
        }

        /// <summary>
        /// 字段名称
        /// </summary>
        public string Name;

        /// <summary>
        /// 列配置
        /// </summary>
        public string ColumnName;

        /// <summary>
        /// 成员类型
        /// </summary>
        public Type Type;

        /// <summary>
        /// 是否有列属性
        /// </summary>
        public bool HasColumnAttribute = false;

        /// <summary>
        /// 是否有NoMap属性
        /// </summary>
        public bool HasNoMapAttribute = false;

        /// <summary>
        /// Owner is the type that owns the column, taken from ColumnAttribute.Owner or else from
        /// the declaring type; RefEntityType comes from RefAttribute.
        /// </summary>
        public Type Owner = null;
        public Type RefEntityType = null;
        public bool isCreateStaff = false;
        public bool isModifyStaff = false;
        public bool isCreateDate = false;
        public bool isModifyDate = false;
        public bool isEnabled = false;
        public bool IsPrimaryKey = false;
        public string DisplayName;
        public Type KeyGeneratorType;

        /// <summary>
        /// Subclasses read the member from an entity and write a value back to it.
        /// </summary>
        public abstract object GetValue(object entity);
        public abstract void SetValue(object entity, object value);
    }
}
