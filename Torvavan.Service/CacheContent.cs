/*
 * Holds one cache object per DataType and routes reads and writes from a DataCenter to them. Init
 * builds the caches by reflection, passes the owning DataCenter to each constructor, and registers
 * each cache under the DataType it reports. SetData and GetData work only after Init; before it
 * they find no cache, so they do nothing or return null. Every method catches and logs its own
 * exceptions, so callers never see a throw.
 */
using Torvavan.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Torvavan.Service
{
    /// <summary>
    /// 缓存内容库
    /// </summary>
    public class CacheContent
    {
        private DataCenter datacenter;

        /// <summary>
        /// Add assigns by index, so a later cache that reports the same DataType replaces the
        /// earlier one without an error.
        /// </summary>
        private Dictionary<DataType, ICache> dicCache = new Dictionary<DataType, ICache>();

        public CacheContent(DataCenter datacenter)
        {
            this.datacenter = datacenter;
        }

        /// <summary>
        /// 初始化内容并添加缓存板块
        /// </summary>
        public void Init()
        {
            try
            {
                // Caches are found by convention: concrete classes in the Torvavan.Service.Cache
                // namespace whose names end in "Cache".
                var types = from n in Assembly.GetExecutingAssembly().GetTypes()
                            where n.Namespace == "Torvavan.Service.Cache" && n.IsClass && !n.IsAbstract && n.Name.EndsWith("Cache")
                            select n;

                // Each cache type needs a public constructor that takes a single DataCenter. A
                // type without one makes CreateInstance throw, which ends the loop at the outer
                // catch and leaves the remaining types unregistered.
                var paramerts = new object[] { datacenter };

                foreach (var v in types)
                {
                    // A type that does not implement ICache yields null here. Add then fails on
                    // cache.DataType, logs the error, and the loop goes on.
                    ICache cache = Activator.CreateInstance(v, paramerts) as ICache;
                    Add(cache);
                }

            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void Add(ICache cache)
        {
            try {
                dicCache[cache.DataType] = cache;
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 添加或更新缓存
        /// </summary>
        /// <param name="datatype">数据类型</param>
        /// <param name="key">唯一标识</param>
        /// <param name="data">待缓存对象</param>
        public void SetData<T>(DataType datatype, string key, T data, Object tag = null) where T : class
        {
            try
            {
                // Instant data is broadcast, so every registered cache gets the same key and
                // object whatever type it serves. An exception from one cache skips the caches
                // after it.
                if (datatype == DataType.Instant)
                {
                    foreach (var d in dicCache)
                    {
                        d.Value.Set(datatype, key, data);
                    }

                    return;
                }

                // Other types go only to their own cache, and a type with no cache is ignored. The
                // exception is Reset: when no cache is registered for it, Reset falls back to the
                // broadcast below.
                if (dicCache.ContainsKey(datatype))
                {
                    dicCache[datatype].Set(datatype, key, data);
                }
                else if (datatype == DataType.Reset)
                {
                    foreach (var d in dicCache)
                    {
                        d.Value.Set(datatype, key, data);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        public T GetData<T>(DataType datatype, string key) where T : class
        {
            try
            {
                // Null comes back both when no cache serves the type and when the lookup throws,
                // so a miss and a failure look the same.
                if (dicCache.ContainsKey(datatype))
                {
                    return dicCache[datatype].Get<T>(key);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }

            return null;
        }

        /// <summary>
        /// 重置所有缓存
        /// </summary>
        public void Reset()
        {
            try
            {
                if (dicCache != null)
                {
                    foreach (var v in dicCache)
                    {
                        v.Value.Reset(DataType.Reset);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

    }
}
