/*
 * Caches per-stock trading windows built from the comma-separated stockCode and tradeTime app
 * settings. Get returns the cached TradeTime for a key. On a miss or a null entry, Get first calls
 * Handler, which builds the window with GetTradeTime and passes it to the DataCenter's SetData,
 * then reads the entry back from the dictionary that only Set writes. Reset with DataType.Reset
 * empties that dictionary, so the next Get rebuilds the window from configuration and the current
 * clock.
 */
using Torvavan.Common;
using Torvavan.Models;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;

namespace Torvavan.Service.Cache
{
    class TradeTimeCache : ICache
    {
        DataCenter datacenter;
        public TradeTimeCache(DataCenter datacenter)
        {
            this.datacenter = datacenter;
        }
        public DataType DataType { get { return DataType.TradeTime; } }
        public T Get<T>(string key) where T : class
        {
            try
            {
                // A null entry counts as a miss, so it is rebuilt here.
                if (!tradeCache.ContainsKey(key) || tradeCache.ContainsKey(key) && tradeCache[key] == null)
                {
                    Handler(key);
                }
                TradeTime result;
                // The entry exists only if Set has stored it for this key; otherwise, or if T is
                // not TradeTime, null is returned.
                if (tradeCache.TryGetValue(key, out result))
                {
                    return result as T;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return default(T);
        }

        public void Handler(string key)
        {
            try
            {
                var res = GetTradeTime(key);
                // A failed build gives a null Value, so nothing is stored and a later Get tries
                // again.
                if (res.Key != null && res.Value != null)
                    datacenter.SetData(DataType.TradeTime, res.Key, res.Value);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        KeyValuePair<string, TradeTime> GetTradeTime(string key)
        {
            try
            {
                var tradeTime = new TradeTime();
                var stockCodes = ConfigurationManager.AppSettings["stockCode"].Trim().Split(',');
                var times = ConfigurationManager.AppSettings["tradeTime"].Trim().Split(',');
                string config = null;
                // The two settings are paired by position. If their counts differ or the key is
                // absent, the returned TradeTime keeps default fields and is still cached.
                if (stockCodes.Length == times.Length)
                {
                    // There is no break, so a code listed twice takes its last pairing.
                    for (int i = 0, length = stockCodes.Length; i < length; i++)
                    {
                        if (stockCodes[i] == key)
                        {
                            config = times[i];
                            tradeTime.StockCode = key;
                        }
                    }
                }
                if (config != null)
                {
                    // Each entry is two times joined by an underscore, e.g. 09:30_15:00. A missing
                    // underscore or an unparsable time throws, and the catch returns a null value.
                    var start_and_end = config.Split('_');
                    var start = DateTime.Parse(start_and_end[0]);
                    var end = DateTime.Parse(start_and_end[1]);

                    // Start after end means the window crosses midnight. For 22:00_06:00, Monday
                    // gives 22:00 to 23:59:59, Saturday 00:00 to 06:00, and Tuesday to Friday the
                    // whole day. Sunday keeps IsAllowToQuery false.
                    if (start > end)
                    {
                        if (DateTime.Now.DayOfWeek == DayOfWeek.Monday)
                        {
                            end = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                            tradeTime.IsAllowToQuery = true;
                        }
                        else if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday)
                        {
                            start = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            tradeTime.IsAllowToQuery = true;
                        }
                        else if (DateTime.Now.DayOfWeek != DayOfWeek.Sunday)
                        {
                            start = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            end = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                            tradeTime.IsAllowToQuery = true;
                        }
                    }
                    else if (DateTime.Now.DayOfWeek != DayOfWeek.Saturday && DateTime.Now.DayOfWeek != DayOfWeek.Sunday)
                    {
                        tradeTime.IsAllowToQuery = true;
                    }

                    // Only the time of day is kept, moved onto today's date, so the cached window
                    // belongs to the day it was built.
                    start = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, start.Hour, start.Minute, start.Second);
                    end = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, end.Hour, end.Minute, end.Second);

                    tradeTime.StartTime = start;
                    tradeTime.EndTime = end;
                }
                return new KeyValuePair<string, TradeTime>(key, tradeTime);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return new KeyValuePair<string, TradeTime>(key, null);
        }

        public void Init()
        {
        }

        public void Set<T>(DataType datatype, string key, T data) where T : class
        {
            try
            {
                if (datatype == DataType.TradeTime)
                {
                    // Data that is not a TradeTime is stored as null, which Get treats as a miss.
                    tradeCache[key] = data as TradeTime;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        public void Reset(DataType datatype)
        {
            try
            {

                if (datatype == DataType.Reset && tradeCache != null)
                {
                    tradeCache.Clear();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Static, so every instance shares these entries.
        /// </summary>
        static ConcurrentDictionary<string, TradeTime> tradeCache = new ConcurrentDictionary<string, TradeTime>();
    }
}
