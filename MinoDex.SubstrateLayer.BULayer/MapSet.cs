/*
 * Holds the mapping metadata for one entity type: its table name, its Relation and Join
 * attributes, and a list of MapField entries made from its public instance properties. The
 * constructor reads all of this by reflection, using MetaDataFactory to turn each property into a
 * MapField. The lookup methods then filter the list or the relations by flags and modes, for
 * example to get the columns for an insert or an update, the key field or the parent and child
 * relations. Column lists for SELECT text are built once under a lock and cached.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MinoDex.SubstrateLayer.BULayer
{
    [Serializable]
    public class MapSet : List<MapField>
    {
        /// <summary>
        /// Taken from TableAttribute.Table when that attribute is present and its value is not
        /// empty, otherwise from the type name.
        /// </summary>
        public readonly string TableName;
        public readonly Type TargetType;
        public readonly IList<Join> Joins = new List<Join>();
        public readonly IList<Relation> Relations = new List<Relation>();

        /// <summary>
        /// Caches for Columns and GetColumnsWithTables; null means not built yet, and once built
        /// they are not rebuilt if fields are added later.
        /// </summary>
        private string _columns = null;
        private string _columnsWithTables = null;

        public MapSet(Type t)
        {
            TargetType = t;

            object[] os = TargetType.GetCustomAttributes(typeof(TableAttribute), true);
            if (os.Length == 0) TableName = TargetType.Name;
            else
            {
                TableAttribute ta = (TableAttribute)os[0];
                TableName = ta.Table;
                if (string.IsNullOrEmpty(TableName))
                    TableName = TargetType.Name;
            }

            os = TargetType.GetCustomAttributes(typeof(RelationAttribute), true);
            if (os.Length > 0)
            {
                foreach (RelationAttribute o in os)
                {
                    Relation r = new Relation(o);
                    Relations.Add(r);
                }
            }

            os = TargetType.GetCustomAttributes(typeof(JoinAttribute), true);
            if (os.Length > 0)
            {
                foreach (JoinAttribute o in os)
                {
                    Join j = new Join(o);
                    Joins.Add(j);
                }
            }

            // Fields are read last, after the table name, relations and joins are set.
            initPublicProperty();
        }


        public Relation GetChildRelation(Type t)
        {
            foreach (Relation o in Relations)
            {
                // Child relations are those in AUTO or OneToMany mode; the first one whose target
                // matches is returned.
                if ((o.RelationMode == RelationMode.AUTO || o.RelationMode == RelationMode.OneToMany)
                    && o.RelationTarget == t)
                    return o;
            }
            return null;
        }

        public IList<Relation> GetChildRelations()
        {
            IList<Relation> list = new List<Relation>();
            foreach (Relation o in Relations)
            {
                if (o.RelationMode == RelationMode.AUTO || o.RelationMode == RelationMode.OneToMany)
                    list.Add(o);
            }
            return list;
        }

        /// <summary>
        /// Matches the property name exactly, case included, unlike GetField.
        /// </summary>
        public string GetColumnName(string propertyName)
        {
            foreach (MapField mf in this.ToArray())
            {
                if (mf.Name == propertyName)
                    return mf.ColumnName;
            }
            return null;
        }
        /// <summary>
        /// 列名以逗号分隔，带表结构,使用变量缓存机制
        /// </summary>
        /// <returns>列的集合</returns>
        public string GetColumnsWithTables()
        {
            // The lock covers only the check and the build, so two threads cannot both fill the
            // cache at once.
            lock (this)
            if (this._columnsWithTables == null)
            {
                this._columnsWithTables = "";
                foreach (MapField mf in this.ToArray())
                {
                    if (this._columnsWithTables != "")
                        this._columnsWithTables += ",";
                    // A field declared on another type takes its table name from that type's own
                    // MapSet. Example: with table Order and column Id the entry is "[Order].[Id]".
                    if (mf.Owner == this.TargetType)
                    {
                        this._columnsWithTables += "[" + this.TableName + "].[" + mf.ColumnName + "]";
                    }
                    else
                    {
                        MapSet set = MetaDataFactory.GetMapSet(mf.Owner);
                        this._columnsWithTables += "[" + set.TableName + "].[" + mf.ColumnName + "]";
                    }
                }
            }
            return this._columnsWithTables;
        }
        public MapField GetField(string name)
        {
            string lowerName = name.ToLower();
            // Loops over a ToArray copy, so a change to the list during the loop does not break
            // the enumerator; the name match ignores case.
            foreach (MapField mf in this.ToArray())
            {
                if (mf.Name.ToLower() == lowerName)
                {
                    return mf;
                }
            }
            return null;
        }

        public MapField GetFieldByColumnName(string colName)
        {
            string lowerColName = colName.ToLower();
            foreach (MapField mf in this.ToArray())
            {
                if (mf.ColumnName.ToLower() == lowerColName)
                {
                    return mf;
                }
            }
            return null;
        }

        public IList<MapField> GetIdentityFields()
        {
            IList<MapField> list = new List<MapField>();
            foreach (MapField mf in this.ToArray())
            {
                if (mf.IsPrimaryKey)
                    list.Add(mf);
            }
            return list;
        }

        /// <summary>
        /// Returns the one primary-key field and throws MapException if there are several or a
        /// plain Exception if there are none.
        /// </summary>
        public MapField GetIdField()
        {
            IList<MapField> list = GetIdentityFields();
            if (list.Count > 1)
            {
                throw new MapException("Only support one identity field", null);
            }
            if (list.Count == 0)
            {
                throw new Exception("未给表指定主键");
            }
            return list[0];
        }

        public IList<MapField> GetInsertFields()
        {
            IList<MapField> list = new List<MapField>();
            // Types that carry any Join attribute get an empty list here, and the same holds for
            // the other field getters that check Joins.
            if (Joins.Count <= 0)
            {
                foreach (MapField mf in this.ToArray())
                {
                    if (mf.IsPrimaryKey)
                        //Insert操作不应该包含主键跳过本次循环
                        continue;
                    // Create staff is not skipped here, so it is written on insert.
                    if (mf.isModifyDate || mf.isModifyStaff || mf.isCreateDate)
                        //修改员/修改日期/创建日期，由数据库端自动维护
                        continue;
                    
                    list.Add(mf);
                }
            }
            return list;
        }

        /// <summary>
        /// 获取启用的，如查询时对检索启用字段也有效
        /// </summary>
        /// <returns>属性集</returns>
        public IList<MapField> GetEnableFields()
        {
            IList<MapField> list = new List<MapField>();
            if (Joins.Count <= 0)
            {
                foreach (MapField mf in this.ToArray())
                {
                    if (mf.isEnabled)
                        list.Add(mf);
                }
            }
            return list;
        }

        public IList<MapField> GetKeyFields()
        {
            IList<MapField> list = new List<MapField>();
            foreach (MapField mf in this.ToArray())
            {
                if (mf.IsPrimaryKey)
                    list.Add(mf);
            }
            return list;
        }

        public Relation GetParentRelation(Type t)
        {
            foreach (Relation o in Relations)
            {
                // Parent relations are those in ManyToOne or ManyToMany mode; the first matching
                // target wins.
                if ((o.RelationMode == RelationMode.ManyToOne
                    || o.RelationMode == RelationMode.ManyToMany)
                    && o.RelationTarget == t)
                    return o;
            }
            return null;
        }

        public IList<Relation> GetParentRelations()
        {
            IList<Relation> list = new List<Relation>();
            foreach (Relation o in Relations)
            {
                if (o.RelationMode == RelationMode.ManyToOne
                    || o.RelationMode == RelationMode.ManyToMany)
                    list.Add(o);
            }
            return list;
        }



        /// <summary>
        /// 获取对指定实体类（数据库的表）有引用的字段
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public MapField GetRefField(Type t)
        {
            // Returns the first field whose RefEntityType is t, or null if there is none.
            foreach (MapField mf in this.ToArray())
            {
                if (mf.RefEntityType == t)
                    return mf;
            }
            return null;
        }

        public Relation GetRelation(Type t)
        {
            foreach (Relation o in Relations)
            {
                if (o.RelationTarget == t)
                    return o;
            }
            return null;
        }

        public Relation GetRelationByModeAndType(RelationMode mode, Type relationType)
        {
            foreach (Relation o in Relations)
            {
                if (o.RelationMode == mode
                    && o.RelationTarget == relationType)
                    return o;
            }
            return null;
        }

        public IList<Relation> GetRelationsByMode(RelationMode mode)
        {
            IList<Relation> list = new List<Relation>();
            foreach (Relation o in Relations)
            {
                if (o.RelationMode == mode) list.Add(o);
            }
            return list;
        }

        /// <summary>
        /// 获取需要更新的字段集，不更新主键和创建时间、创建人
        /// </summary>
        /// <returns></returns>
        public IList<MapField> GetUpdateFields()
        {
            IList<MapField> list = new List<MapField>();
            if (Joins.Count <= 0)
            {
                foreach (MapField mf in this.ToArray())
                {
                    // Unlike insert, the modify-staff column is kept here, while the create staff
                    // and create date are left unchanged.
                    if (mf.IsPrimaryKey || mf.isCreateStaff || mf.isModifyDate || mf.isCreateDate)
                        continue;
                    list.Add(mf);
                }
            }
            return list;
        }

        /// <summary>
        /// Gives the first field marked as modify date, or null if none is marked or the type has
        /// joins.
        /// </summary>
        public MapField GetUpdateDateField()
        {
            if (Joins.Count <= 0)
            {
                foreach (MapField mf in this.ToArray())
                {
                    if (mf.isModifyDate)
                        return mf;
                }
            }
            return null;
        }

        public MapField GetUpdateStaffField()
        {
            if (Joins.Count <= 0)
            {
                foreach (MapField mf in this.ToArray())
                {
                    if (mf.isModifyStaff)
                        return mf;
                }
            }
            return null;
        }
        public MapField GetInsertDateField()
        {
            if (Joins.Count <= 0)
            {
                foreach (MapField mf in this.ToArray())
                {
                    if (mf.isCreateDate)
                        return mf;
                }
            }
            return null;
        }


        private void initPublicProperty()
        {
            PropertyInfo[] ps = TargetType.GetProperties(BindingFlags.Instance | BindingFlags.Public);
            parser(ps);
        }
        private void parser(PropertyInfo[] properties)
        {
            foreach (PropertyInfo p in properties)
            {
                // Properties for which MetaDataFactory returns null are left out of the map.
                MapField mf = MetaDataFactory.GetMapField(p);
                if (mf != null)
                {
                    this.Add(mf);
                }
            }
        }

        public string Columns
        {
            get
            {
                // Built once under the same lock on this. Example: columns Id and Name give
                // "[Id],[Name]", with no table prefix, unlike GetColumnsWithTables.
                lock (this)
                if (this._columns == null)
                {
                    this._columns = "";
                    foreach (MapField mf in this.ToArray())
                    {
                        if (_columns != "") _columns += ",";
                        _columns += "[" + mf.ColumnName + "]";
                    }
                }
                return _columns;
            }
        }

        /// <summary>
        /// 获取所有写入DB的实体类属性
        /// </summary>
        /// <returns></returns>
        public IList<MapField> GetAllField()
        {
            // Returns a copy of every field, or an empty list when the type has joins.
            IList<MapField> list = new List<MapField>();
            if (Joins.Count <= 0)
            {
                foreach (MapField mf in this.ToArray())
                {
                    list.Add(mf);
                }
            }
            return list;
        }
    }

    public class RelationException : Exception
    {
        public RelationException(string msg)
            : base(msg)
        {
        }
    }

    [Serializable]
    public class Relation
    {
        public readonly RelationMode RelationMode;
        public readonly string RelationTable;
        public readonly Type RelationTarget;

        /// <summary>
        /// Copies the target type, mode and link table from the attribute so it can be read without
        /// reflection later.
        /// </summary>
        public Relation(RelationAttribute att)
        {
            RelationTarget = att.RelationTarget;
            RelationMode = att.RelationMode;
            RelationTable = att.RelationTable;
        }
    }
}
