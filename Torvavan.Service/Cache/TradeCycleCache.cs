/*
 * Caches risk_group_inc lists per key, loading them from the symbol service on first request. On a
 * Get miss, Handler splits the key on '_' and queries with its first two parts. A successful,
 * non-empty result is handed to the DataCenter through SetData, and only Set writes cycleCache.
 * Reset clears the cache when given DataType.Reset.
 */
using Torvavan.Common;
using Torvavan.Models.DBModels;
using Torvavan.Service.SymbolServiceRef;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Torvavan.Service.Cache
{
    internal class TradeCycleCache : ICache
    {
        DataCenter datacenter;
        public TradeCycleCache(DataCenter datacenter) { this.datacenter = datacenter; }
        /// <summary>
        /// Maps each full key, underscore included, to its collection.
        /// </summary>
        private ConcurrentDictionary<string, ObservableCollection<risk_group_inc>> cycleCache = new ConcurrentDictionary<string, ObservableCollection<risk_group_inc>>();
        SymbolServiceClient symbolClient = new SymbolServiceClient();
        public DataType DataType
        {
            get { return DataType.TradeCycle; }
        }

        public T Get<T>(string key) where T : class
        {
            try
            {                
                // Only an absent key triggers a load. A key stored with a null value returns null
                // without a reload.
                if (!cycleCache.ContainsKey(key))
                {
                    Handler(key);
                }
                 ObservableCollection<risk_group_inc> value;
                if (cycleCache.TryGetValue(key, out value)) { return value as T; }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        public void Handler(string key)
        {
            try
            {
                // A key "X_Y" queries with "X" and "Y". A key with no underscore does nothing, and
                // parts after the second are ignored.
                var keys = key.Split('_');
                if (keys != null && keys.Length > 1)
                {
                    var resp = ServiceResultParsing.Convert<List<risk_group_inc>>(symbolClient.QueryAllRiskGroupInc(keys[0], keys[1]));
                    if (resp.Success)
                    {
                        var data = new ObservableCollection<risk_group_inc>(resp.Data);
                        // Empty results are not forwarded, so every Get for that key queries the
                        // service again.
                        if (data != null && data.Count > 0)
                        {
                            datacenter.SetData<ObservableCollection<risk_group_inc>>(DataType.TradeCycle, key, data);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        public void Init()
        {
        }

        public void Reset(DataType datatype)
        {
            try
            {
                // Any DataType other than Reset leaves the cache untouched.
                if (datatype == DataType.Reset && cycleCache != null)
                {
                    cycleCache.Clear();
                }              
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        public void Set<T>(DataType datatype, string key, T data) where T : class
        {
            try
            {
                if (datatype == DataType.TradeCycle)
                {
                    // Data that is not an ObservableCollection<risk_group_inc> is stored as null.
                    cycleCache[key] = data as ObservableCollection<risk_group_inc>;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

    }
}
