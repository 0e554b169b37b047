using System;

namespace MinoDex.SubstrateLayer.BULayer
{
    /// <summary>
    /// 列 
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ColumnAttribute : Attribute
    {
        /// <summary>
        /// 数据类型
        /// </summary>
        public DataType DataType;

        /// <summary>
        /// 显示名称
        /// </summary>
        public string DisplayName;

        /// <summary>
        /// 列名称
        /// </summary>
        public string Name;

        /// <summary>
        /// 所属类
        /// </summary>
        public Type Owner;

        /// <summary>
        /// 最大长度
        /// </summary>
        public int MaxLength = -1;

        /// <summary>
        /// 特殊值类型
        /// </summary>
        public ColumnType SpecValue = ColumnType.CommonField;

        /// <summary>
        /// Fields left unset keep their defaults: MaxLength -1 and SpecValue CommonField.
        /// </summary>
        public ColumnAttribute()
        {
        }

    }
    /// <summary>
    /// 反射用的NoMap属性标记
    /// </summary>
    public class NoMapAttribute : Attribute
    {

        public NoMapAttribute()
        {
        }

    }
    /// <summary>
    /// 扩展属性特殊类型
    /// </summary>
    public enum ColumnType
    {
        PrimaryKey,    //主键
        CommonField,   //普通字段
        CreateDate,    //创建日期
        CreateStaff,   //创建人
        ModifyDate,    //修改日期
        ModifyStaff,   //修改人
        Enabled,       //是否关闭
    }

    /// <summary>
    /// 字段数据类型
    /// </summary>
    public enum DataType
    {
        String,
        Int,
        Float,
        DateTime,
        LargText,
    }
    /// <summary>
    /// 表 
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        /// <summary>
        /// 表名
        /// </summary>
        public readonly string Table;

        public TableAttribute(string table)
        {
            // Stored unchanged, with no check for null or empty.
            Table = table;
        }
    }

    /// <summary>
    /// 连接方式
    /// </summary>
    public enum JoinMode
    {
        /// <summary>
        /// 左连接
        /// </summary>
        LeftJoin,
        /// <summary>
        /// 右连接
        /// </summary>
        RightJoin,
        /// <summary>
        /// 内联接
        /// </summary>
        InnerJoin

    }
    /// <summary>
    /// 联级关系
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class JoinAttribute : Attribute
    {
        /// <summary>
        /// 连接方式
        /// </summary>
        public readonly JoinMode JoinMode = JoinMode.InnerJoin;
        /// <summary>
        /// 连接目标类型
        /// </summary>
        public readonly Type JoinTarget;

        public JoinAttribute(Type t)
        {
            JoinTarget = t;
        }
        public JoinAttribute(Type t, JoinMode joinMode)
        {
            JoinTarget = t;
            JoinMode = joinMode;
        }
    }

    /// <summary>
    /// 关系方式
    /// </summary>
    public enum RelationMode
    {
        /// <summary>
        /// 一对一
        /// </summary>
        OneToOne,
        /// <summary>
        /// 一对多
        /// </summary>
        OneToMany,
        /// <summary>
        /// 多对一
        /// </summary>
        ManyToOne,
        /// <summary>
        /// 多对多
        /// </summary>
        ManyToMany,
        /// <summary>
        /// 自动
        /// </summary>
        AUTO
    }

    /// <summary>
    /// SQL条件关系
    /// </summary>
    public enum SQLRelation
    {
        /// <summary>
        /// Values start at 1, so default(SQLRelation), which is 0, matches no named member.
        /// </summary>
        AND = 1,
        OR = 2,
        MoreThan = 3,
        lessThan = 4,
        Equal = 5,
    }

    /// <summary>
    /// 标记对象的引用关系
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class RefAttribute : Attribute
    {

        /// <summary>
        /// 引用类型
        /// </summary>
        public readonly Type RefType;

        public RefAttribute(Type t)
        {

            RefType = t;
           
        }

    }
}
