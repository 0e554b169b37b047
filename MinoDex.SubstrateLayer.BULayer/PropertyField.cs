/*
 * Maps one reflected property to a column. The constructor reads ColumnAttribute, NoMapAttribute
 * and RefAttribute once to fill the MapField fields. GetValue and SetValue then move values
 * between the property and database form, turning null into DBNull and back, and converting
 * incoming values to the mapped type.
 */
using System;
using System.Reflection;

namespace MinoDex.SubstrateLayer.BULayer
{
    /// <summary>
    /// 字段属性映射
    /// </summary>
    [Serializable]
    public class PropertyField: MapField
    {
        protected PropertyInfo Property;
        public PropertyField(PropertyInfo property)
        {
            this.Name = property.Name;
            this.Property = property;
            // For any generic property type, not only Nullable<T>, the first generic argument
            // becomes Type; for example, int? maps to int.
            if (property.PropertyType.IsGenericType)
            {
                Type[] ts = property.PropertyType.GetGenericArguments();
                this.Type = ts[0];
            }
            else
            {
                this.Type = property.PropertyType;
            }

            // Only the first ColumnAttribute is used. An empty Name falls back to the property
            // name, and each SpecValue sets at most one of the special-column flags.
            object[] attrs = property.GetCustomAttributes(typeof(ColumnAttribute), true);
            if (attrs.Length > 0)
            {
                this.HasColumnAttribute = true;
                ColumnAttribute att = (ColumnAttribute)attrs[0];
                ColumnName = att.Name;
                if (string.IsNullOrEmpty(ColumnName))
                {
                    ColumnName = property.Name;
                }
                if (att.Owner != null)
                {
                    this.Owner = att.Owner;
                }
                else
                {
                    this.Owner = property.DeclaringType;
                }

                //CreateDate记录创建或首次加入系统时间
                //CreateStaff记录创建员工
                //ModifyDate记录最近修改或更新时间
                //ModifyStaff记录最近的员工
                //Enabled记录是否正常用户

                if (att.SpecValue == ColumnType.CreateDate)
                {
                    this.isCreateDate = true;
                }
                if (att.SpecValue == ColumnType.CreateStaff)
                {
                    this.isCreateStaff = true;
                }
                if (att.SpecValue == ColumnType.ModifyDate)
                {
                    this.isModifyDate = true;
                }
                if (att.SpecValue == ColumnType.ModifyStaff)
                {
                    this.isModifyStaff = true;
                }
                if (att.SpecValue == ColumnType.Enabled)
                {
                    this.isEnabled = true;
                }
                if (att.SpecValue == ColumnType.PrimaryKey)
                {
                    this.IsPrimaryKey = true;
                }

            }
            else
            {
                ColumnName = property.Name;
                this.Owner = property.DeclaringType;
            }
            // NoMap is recorded regardless of ColumnAttribute; MetaDataFactory.GetMapField drops
            // fields that carry it.
            if (property.GetCustomAttributes(typeof(NoMapAttribute), true).Length > 0)
            {
                this.HasNoMapAttribute = true;
            }
            attrs = property.GetCustomAttributes(typeof(RefAttribute), true);
            if (attrs.Length > 0)
            {
                RefAttribute att = attrs[0] as RefAttribute;
                RefEntityType = att.RefType;
            }

        }
        public override object GetValue(object entity)
        {
            if (this.Property.CanRead)
            {
                // A null property value is returned as DBNull.Value, ready to be used as a
                // database parameter; an unreadable property yields null.
                object dbNullOrvalue = Property.GetValue(entity, null);
                if (dbNullOrvalue == null)
                {
                    return DBNull.Value;
                }
                else
                    return dbNullOrvalue;
            }
            return null;
        }

        public override void SetValue(object entity, object value)
        {
            if (this.Property.CanWrite)
            {
                // DBNull clears the property to null before any conversion is tried; nothing is
                // written when the property cannot be written.
                if (value is DBNull)
                {
                    Property.SetValue(entity, null, null);//将值设置为空。
                    return;
                }
                try
                {
                    // Convert.ChangeType targets the mapped Type, which is the generic argument
                    // for a nullable property. A failed conversion is rethrown with the value, the
                    // field name and both types in the message.
                    Property.SetValue(entity, Convert.ChangeType(value, Type), null);
                }
                catch (Exception exc)
                {
                    throw new Exception("无法将[" + value + "]绑定到字段 " + this.Name + "(不能从" + value.GetType().FullName + "转换为" + this.Type + ") |--" + exc.Message, exc);
                }
            }
        }
    }
}
