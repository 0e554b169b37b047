using System;
using System.Web;
using System.Web.Caching;
using System.Collections;

using MinoDex.SubstrateLayer.DALayer;

namespace MinoDex.Common.BULayer
{
    /// <summary>
    /// 数据缓存类，通过该类可以完成抽象类<see cref="DataCacheAbstract"/>通用方法的调用。
    /// 内部机制是对ASP.NET应用程序Web服务器的缓存数据的调用。
    /// 即，该类的对象位于Web服务器内存内。
    /// </summary>
    public class DataCacheRealization : DataCacheAbstract
    {

        /// <summary>
        /// This field is static and every constructor resets it to HttpRuntime.Cache, so all
        /// instances share one application cache.
        /// </summary>
        private static Cache _cache = null;


        public DataCacheRealization()
        {
            _cache = HttpRuntime.Cache;
        }

        /// <summary>
        /// 当使用依赖于Sql数据库的缓存时，必须先启用待监视的数据库功能
        /// 操作方式为：BaseConfig.ConnectionString字段中获取数据库连接信息后,通过SqlCacheDependencyAdmin类启用通知
        /// </summary>
        /// <param name="DataBaseName">配置文件中的Database名称</param>
        /// <param name="SqlTableName">数据库中的表或视图。该字符串不区分大小写。</param>
        public override AggregateCacheDependency CreateSqlTableCacheDependency(string DataBaseName,string SqlTableName)
        {
            AggregateCacheDependency cacheDependency = new AggregateCacheDependency();

            // Table names are split on commas without trimming, so "A, B" passes " B" with its
            // leading space. All tables go into one aggregate dependency, so a change to any one
            // of them removes the cached item.
            string[] tables = SqlTableName.Split(',');
            foreach (string tableName in tables)
            {
                SqlCacheDependency sqlCacheDependency = null;
                try
                {
                    sqlCacheDependency = new SqlCacheDependency(DataBaseName, tableName);
                }
                catch (DatabaseNotEnabledForNotificationException)     //当数据库未启用通知功能时
                {
                    // Notifications are enabled through BaseConfig.ConnectionString whatever
                    // DataBaseName is given, for the database and then for this table (a newly
                    // enabled database has no table enabled), then the dependency is built once
                    // more. If that second attempt fails, the exception reaches the caller.
                    SqlCacheDependencyAdmin.EnableNotifications(BaseConfig.ConnectionString);
                    SqlCacheDependencyAdmin.EnableTableForNotifications(BaseConfig.ConnectionString, tableName);
                    sqlCacheDependency = new SqlCacheDependency(DataBaseName, tableName);
                }
                catch (TableNotEnabledForNotificationException)//当表未启用通知功能时  
                {
                    // Enables notifications for this one table and retries once.
                    SqlCacheDependencyAdmin.EnableTableForNotifications(MinoDex.SubstrateLayer.DALayer.BaseConfig.ConnectionString, tableName);
                    sqlCacheDependency = new SqlCacheDependency(DataBaseName, tableName);
                }
                cacheDependency.Add(new CacheDependency[] { sqlCacheDependency });
            } 
            return cacheDependency;
        }

        /// <summary>
        /// 创建文件高速缓存 Dependency
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public override AggregateCacheDependency CreateFileCacheDependency(string FileName)
        {
            AggregateCacheDependency cacheDependency = new AggregateCacheDependency();
            // Paths are split on commas without trimming. A change to any listed file removes the
            // cached item.
            string[] files = FileName.Split(',');
            foreach (string fileName in files)
                cacheDependency.Add(new CacheDependency[] { new CacheDependency(fileName) });
            return cacheDependency;
        }



        /// <summary>
        /// 取得在缓存中存储的数据
        /// </summary>
        /// <param name="Key"></param>
        /// <returns></returns>
        public override object GetCache(string Key)
        {
            return _cache.Get(Key);
        }

        /// <summary>
        /// 从缓存中移出数据
        /// </summary>
        /// <param name="Key"></param>
        public override void Remove(string Key)
        {
            _cache.Remove(Key);
        }

        /// <summary>
        /// 清除所有缓存
        /// </summary>
        public override void Clear()
        {
            // Keys are removed while the enumeration runs. Items added during the loop may
            // survive.
            IDictionaryEnumerator CacheEnum = _cache.GetEnumerator();

            while (CacheEnum.MoveNext())
            {
                _cache.Remove(CacheEnum.Key.ToString());
            }
        }

        /// <summary>
        /// 此方法用于将项插入到应用程序的缓存中，该缓存中包含带有简单的参数重载集的对象。
        /// </summary>
        /// <param name="Key">用于引用该项的缓存键。</param>
        /// <param name="Value">要向缓存中添加的项。</param>
        public override void Insert(string Key, object Value)
        {
            // No dependency and no expiration, so the item stays until it is removed or evicted
            // under memory pressure.
            Insert(Key, Value, null);
        }

        /// <summary>
        /// 此方法用于将项插入到应用程序的缓存中，该缓存中包含带有依赖文件或目录集的对象。
        /// </summary>
        /// <param name="Key">用于引用该项的缓存键。</param>
        /// <param name="Value">要向缓存中添加的项。</param>
        /// <param name="Dependencies"></param>
        public override void Insert(string Key, object Value, CacheDependency Dependencies)
        {
            Insert(Key, Value, Dependencies, System.Web.Caching.Cache.NoAbsoluteExpiration, System.Web.Caching.Cache.NoSlidingExpiration);
        }

        /// <summary>
        /// 此方法用于将项插入到应用程序的缓存中，该缓存中包含带有依赖文件或目录集的对象和过期时间参数
        /// </summary>
        /// <param name="Key">用于引用该项的缓存键</param>
        /// <param name="Value">要向缓存中添加的项</param>
        /// <param name="Dependencies"></param>
        /// <param name="AbsoluteExpiration">用于表示绝对过期时间的 System.DateTime</param>
        /// <param name="SlidingExpiration">用于表示可调过期时间的 System.TimeSpan</param>
        public override void Insert(string Key, object Value, CacheDependency Dependencies, DateTime AbsoluteExpiration, TimeSpan SlidingExpiration)
        {
            // Insert replaces any item already stored under the same key.
            _cache.Insert(Key, Value, Dependencies, AbsoluteExpiration, SlidingExpiration);
        }

        /// <summary>
        /// 此方法用于将项插入到应用程序的缓存中，该缓存中包含带有依赖文件或目录集的对象和CacheItemPriority优先级参数
        /// </summary>
        /// <param name="Key">用于引用该项的缓存键</param>
        /// <param name="Value">要向缓存中添加的项</param>
        /// <param name="Dependencies"></param>
        /// <param name="AbsoluteExpiration">用于表示绝对过期时间的 System.DateTime</param>
        /// <param name="SlidingExpiration">用于表示可调过期时间的 System.TimeSpan</param>
        /// <param name="Priority"></param>
        /// <param name="OnRemoveCallback"></param>
        public override void Insert(string Key, object Value, CacheDependency Dependencies, DateTime AbsoluteExpiration, TimeSpan SlidingExpiration, CacheItemPriority Priority, CacheItemRemovedCallback OnRemoveCallback)
        {
            _cache.Insert(Key, Value, Dependencies, AbsoluteExpiration, SlidingExpiration, Priority, OnRemoveCallback);
        }

        /// <summary>
        /// 同Add方法,键已存在时不替换并返回已有的项,添加成功返回<B>null</B>
        /// </summary>
        /// <param name="Key">用于引用该项的缓存键。</param>
        /// <param name="Value">要向缓存中添加的项。</param>
        /// <param name="Dependencies"></param>
        /// <param name="AbsoluteExpiration">用于表示绝对过期时间的 System.DateTime</param>
        /// <param name="SlidingExpiration">用于表示可调过期时间的 System.TimeSpan</param>
        /// <param name="Priority"></param>
        /// <param name="OnRemoveCallback"></param>
        public override object Add(string Key, object Value, CacheDependency Dependencies, DateTime AbsoluteExpiration, TimeSpan SlidingExpiration, CacheItemPriority Priority, CacheItemRemovedCallback OnRemoveCallback)
        {
            // Cache.Add never replaces an existing item. It returns that existing item when the
            // key is taken and null when the new item was added.
            return _cache.Add(Key, Value, Dependencies, AbsoluteExpiration, SlidingExpiration, Priority, OnRemoveCallback);
        }
    }
}
