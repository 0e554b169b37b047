/*
 * Builds MapSet descriptions of entity types and caches them by type FullName in a static
 * Hashtable. Table names are resolved through that cache. GetMapField wraps a property in a
 * PropertyField and returns null for properties marked NoMap.
 */
using System;
using System.Collections;
using System.Reflection;

namespace MinoDex.SubstrateLayer.BULayer
{
    public class MetaDataFactory
    {
        private static readonly Hashtable _mapSetList = new Hashtable();
        public static MapField GetMapField(PropertyInfo p)
        {
            MapField field = new PropertyField(p);
            if (field.HasNoMapAttribute)
            {
                return null;
            }
            return field;
        }
        /// <summary>
        /// 从映射集合中提取实体类的类型名称的映射的映射集合
        /// </summary>
        /// <param name="t">请求实体类的类型的映射</param>
        /// <returns>请求实体类的类型名称的映射的映射集合</returns>
        public static MapSet GetMapSet(Type t)
        {
            // The lookup is not locked; only Add is. When two threads build the same type at once,
            // the second Add throws on the duplicate key, the empty catch swallows it, and that
            // thread returns its own uncached MapSet.
            object o = _mapSetList[t.FullName];
            MapSet set = null;
            if (o == null)
            {
                set = new MapSet(t);
                try
                {
                    lock (_mapSetList) { _mapSetList.Add(t.FullName, set); }
                }
                catch { }
                return set;
            }
            else
                return (MapSet)o;
        }
        /// <summary>
        /// 实体类型的表映射名称
        /// </summary>
        /// <param name="t"></param>
        /// <returns>返回实体类型的表映射名称</returns>
        public static String GetMapTable(Type t)
        {
            return MetaDataFactory.GetMapSet(t).TableName;
        }
    }
}
