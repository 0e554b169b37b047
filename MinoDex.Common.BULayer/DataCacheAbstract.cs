using System;
using System.Web;
using System.Web.Caching;

using MinoDex.SubstrateLayer.DALayer;

namespace MinoDex.Common.BULayer
{
    /// <summary>
    /// 数据缓存抽象类，通过该类可以完成抽象类Cache通用方法的实现。
    /// 位于../DataCacheAbstract.cs文件中，
    /// 对于数据缓存的实现时，主要有按时间缓存和与数据源相关联时进行重新加载两种方式
    /// </summary>
    public abstract class DataCacheAbstract
    {

        /// <summary>
        /// 创建SQL高速缓存 Dependency
        /// </summary>
        /// <param name="ConfigDataBaseName">配置文件中的Database名称</param>
        /// <param name="ConfigTableName">数据库中的表或视图</param>
        /// <returns></returns>
        public abstract AggregateCacheDependency CreateSqlTableCacheDependency(string ConfigDataBaseName, string ConfigTableName);

        /// <summary>
        /// 创建文件高速缓存 Dependency
        /// </summary>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public abstract AggregateCacheDependency CreateFileCacheDependency(string FileName);


        /// <summary>
        /// 取得在缓存中存储的数据
        /// </summary>
        /// <param name="Key"></param>
        /// <returns></returns>
        public abstract object GetCache(string Key);

        /// <summary>
        /// 从缓存中移出数据
        /// </summary>
        /// <param name="Key"></param>
        public abstract void Remove(string Key);

        /// <summary>
        /// 清除所有缓存
        /// </summary>
        public abstract void Clear();

        /// <summary>
        /// 此方法用于将项添加到应用程序的缓存中，键已存在时不替换并返回已有的项，添加成功返回<B>null</B>
        /// </summary>
        /// <param name="Key">用于引用该项的缓存键。</param>
        /// <param name="Value">要向缓存中添加的项。</param>
        /// <param name="Dependencies">与缓存项的依赖项关联的 <see cref="System.Web.Caching.CacheDependency"/>。该项会视应用程序指定的条件而失效。</param>
        /// <param name="AbsoluteExpiration">用于表示绝对过期时间的 <see cref="System.DateTime"/>。</param>
        /// <param name="SlidingExpiration">用于表示可调过期时间的 <see cref="System.TimeSpan"/>。</param>
        /// <param name="Priority">缓存项的相对优先级，它表示当服务器运行的资源不足时要从缓存中逐出该项的可能性。</param>
        /// <param name="OnRemoveCallback">当系统从缓存中移除该项时调用的 <see cref="System.Web.Caching.CacheItemRemovedCallback"/></param>
        public abstract object Add(string Key, object Value, CacheDependency Dependencies, DateTime AbsoluteExpiration, TimeSpan SlidingExpiration, CacheItemPriority Priority, CacheItemRemovedCallback OnRemoveCallback);

        /// <summary>
        /// 此方法用于将项插入到应用程序的 <see cref="DataCacheRealization"/> 中，该缓存中包含带有简单的参数重载集的对象
        /// </summary>
        /// <param name="Key">用于引用该项的缓存键。</param>
        /// <param name="Value">要向缓存中添加的项。</param>
        public abstract void Insert(string Key, object Value);

        /// <summary>
        /// 此方法用于将项插入到应用程序的 DataCacheRealization 中，该缓存中包含带有依赖项的对象
        /// </summary>
        /// <param name="Key">用于引用该项的缓存键。</param>
        /// <param name="Value">要向缓存中添加的项。</param>
        /// <param name="Dependencies">与缓存项的依赖项关联的 <see cref="System.Web.Caching.CacheDependency"/>。该项会视应用程序指定的条件而失效。</param>
        public abstract void Insert(string Key, object Value, CacheDependency Dependencies);

        /// <summary>
        /// 此方法用于将项插入到应用程序的 DataCacheRealization 中，该缓存中包含带有依赖项和过期时间的对象
        /// </summary>
        /// <param name="Key">用于引用该项的缓存键。</param>
        /// <param name="Value">要向缓存中添加的项。</param>
        /// <param name="Dependencies">与缓存项的依赖项关联的 <see cref="System.Web.Caching.CacheDependency"/>。该项会视应用程序指定的条件而失效。</param>
        /// <param name="AbsoluteExpiration">用于表示绝对过期时间的 <see cref="System.DateTime"/>。</param>
        /// <param name="SlidingExpiration">用于表示可调过期时间的 <see cref="System.TimeSpan"/>。</param>
        public abstract void Insert(string Key, object Value, CacheDependency Dependencies, DateTime AbsoluteExpiration, TimeSpan SlidingExpiration);

        /// <summary>
        /// 此方法用于将项插入到应用程序的 DataCacheRealization 中，该缓存中包含带有依赖项、过期时间和优先级的对象
        /// </summary>
        /// <param name="Key">用于引用该项的缓存键。</param>
        /// <param name="Value">要向缓存中添加的项。</param>
        /// <param name="Dependencies">与缓存项的依赖项关联的 <see cref="System.Web.Caching.CacheDependency"/>。该项会视应用程序指定的条件而失效。</param>
        /// <param name="AbsoluteExpiration">用于表示绝对过期时间的 <see cref="System.DateTime"/>。</param>
        /// <param name="SlidingExpiration">用于表示可调过期时间的 <see cref="System.TimeSpan"/>。</param>
        /// <param name="Priority">缓存项的相对优先级，它表示当服务器运行的资源不足时要从缓存中逐出该项的可能性。</param>
        /// <param name="OnRemoveCallback">当系统从缓存中移除该项时调用的 <see cref="System.Web.Caching.CacheItemRemovedCallback"/></param>
        public abstract void Insert(string Key, object Value, CacheDependency Dependencies, DateTime AbsoluteExpiration, TimeSpan SlidingExpiration, CacheItemPriority Priority, CacheItemRemovedCallback OnRemoveCallback);
    }
}
