/*
 * Caches candle lines keyed by "symbol_cycle" strings, where the part before the first underscore
 * is the symbol and the second part is the cycle code. A cache miss in Get triggers Handler, which
 * asks the history service for up to 1000 bars, cleans and converts them, and hands the result to
 * the data center. Live ticks arrive through Set with DataType.Instant and the bare symbol as key;
 * every cached entry for that symbol is then extended or updated by UpdateCacheByInstan. Each
 * updated line replaces its dictionary entry and is announced through the data center. Reset
 * clears every entry.
 */
using Torvavan.Common;
using Torvavan.Models;
using Torvavan.Service.HistoryDataServiceRef;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Torvavan.Service.Cache
{
    /// <summary>
    /// k线数据缓存
    /// </summary>
    class CandleDataCache : ICache
    {
        /// <summary>
        /// 缓存
        /// </summary>
        private ConcurrentDictionary<string, CandleLine> dataCache = new ConcurrentDictionary<string, CandleLine>();

        //服务中心
        private DataCenter datacenter = null;

        //历史数据服务
        HistoryServiceClient client = new HistoryServiceClient();

        /// <summary>
        /// 构造函数，初始化
        /// </summary>
        public CandleDataCache(DataCenter datacenter)
        {
            try
            {
                // Only stores the reference; nothing is fetched here, so the cache starts empty
                // and fills on demand through Get.
                this.datacenter = datacenter;
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 缓存数据类型
        /// </summary>
        public DataType DataType
        {
            // Reports this cache as the handler for candle data.
            get { return DataType.Candle; }
        }

        /// <summary>
        /// 初始化处理
        /// </summary>
        public void Init()
        {
        }

        /// <summary>
        /// 根据key值返回缓存队列
        /// </summary>
        public T Get<T>(string key) where T : class
        {
            try
            {
                // On a miss the history is fetched, but the result goes to the data center rather
                // than straight into dataCache; the value is read back below, so null comes back
                // if it never reaches this cache.
                if (!(this.dataCache.ContainsKey(key)))//没有，需要从后台拿
                {
                    this.Handler(key);
                }

                CandleLine data;

                if (this.dataCache.TryGetValue(key, out data))
                {
                    // Returns null if T is not a type the stored CandleLine can be cast to.
                    return data as T;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }

            return null;
        }

        /// <summary>
        /// 设置key对应的缓存列
        /// </summary>
        public void Set<T>(DataType datatype, string key, T data) where T : class
        {
            try
            {
                //历史更新
                if (datatype == DataType.Candle)
                {
                    // A history load replaces the whole line for the exact key, with no merge
                    // against existing points.
                    dataCache[key] = data as CandleLine;
                }
                else if (datatype == DataType.Instant)//即时数据（更新当前价格数据）
                {
                    if (data is SocketResult)
                    {
                        var temp = data as SocketResult;
                        // Logs each tick as time, symbol, price and volume separated by pipes.
                        Logger.Info(temp.CurrentTime.ToString() + "|" + temp.SymbolName + "|" + temp.CurrentPrice + "|" + temp.Volume);
                    }

                    if (this.dataCache != null && this.dataCache.Count() > 0)
                    {
                        foreach (var item in this.dataCache)
                        {
                            // Here key is a bare symbol, so it is compared with the text before
                            // the first underscore of each cached key; "ABC" updates "ABC_5" and
                            // "ABC_1D" but not "ABCD_5", and keys without an underscore are
                            // skipped.
                            var tempSymbol = item.Key.Split('_');
                            if (tempSymbol != null && tempSymbol.Length > 1 && tempSymbol[0] == key)
                            {
                                this.UpdateCacheByInstan<T>(item.Key, data);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 根据即时数据更新最近实时数据
        /// </summary>
        private void UpdateCacheByInstan<T>(string key, T data) where T : class
        {
            try
            {
                CandleLine temp;
                var sockresult = data as SocketResult;

                if (this.dataCache.ContainsKey(key) && this.dataCache.TryGetValue(key, out temp))
                {
                    // The count is taken once so the copy and the index of the last point refer to
                    // the same snapshot.
                    var count = temp.Count;
                    if (temp.Count > 0)
                    {
                        //若数据缓存的最后一个点的整点时间与当前数据的时间在同一周期内
                        var values = key.Split('_');
                        if (values == null || values.Length < 1)
                        {
                            return;
                        }

                        // Converts the cycle part of the key into minutes; an unknown cycle falls
                        // back to 1, which makes each tick more than a minute after the last bar
                        // open a new point.
                        int interval = this.CycleToMins(values[1]);
                        // The points are copied into a new list so the stored line is swapped in
                        // one assignment below instead of being edited while readers hold it.
                        var newData = new CandleLine();//浅拷贝

                        for (int i = 0; i < count; i++)
                        {
                            newData.Add(temp[i]);
                        }

                        var tempLast = newData[count - 1];//获取最后一个点

                        //取整到分钟
                        tempLast.Time = new DateTime(tempLast.Time.Year, tempLast.Time.Month, tempLast.Time.Day, tempLast.Time.Hour, tempLast.Time.Minute, 0);

                        var compareTotalMins = (sockresult.CurrentTime - tempLast.Time).TotalMinutes;

                        // Worked example with a 5-minute interval: last bar 10:03:40 becomes
                        // 10:03:00; a tick at 10:06:30 gives 3.5 / 5 = 0.7, so the last bar is
                        // updated; a tick at 10:09:00 gives 6 / 5 = 1.2, so a new bar is added.
                        if ((compareTotalMins / interval) < 1)//若在同一时间段，更新最后一个值即可
                        {
                            if (tempLast.High < sockresult.CurrentPrice)
                            {
                                tempLast.High = sockresult.CurrentPrice;
                            }

                            if (tempLast.Low > sockresult.CurrentPrice)
                            {
                                tempLast.Low = sockresult.CurrentPrice;
                            }

                            // High and Low only widen toward the tick price, while Close always
                            // becomes the latest price.
                            tempLast.Close = sockresult.CurrentPrice;

                            newData[count - 1] = tempLast;
                        }
                        else//非同一时间段，则新增一个点
                        {
                            // The new bar starts flat at the tick price, and its XSerial continues
                            // the sequence from the last bar.
                            newData.Add(new CandlePoint()
                            {
                                Open = sockresult.CurrentPrice,
                                High = sockresult.CurrentPrice,
                                Low = sockresult.CurrentPrice,
                                Close = sockresult.CurrentPrice,
                                Time = sockresult.CurrentTime,
                                XSerial = tempLast.XSerial + 1
                            });
                        }

                        lock (this.dataCache)
                        {
                            this.dataCache[key] = newData;//引用赋值
                        }

                        //通知客户端更新
                        this.datacenter.RasieDataChanged(DataType.Candle, ChangedType.Update, key, newData);
                    }
                    else
                    {
                        // An existing but empty line is started with a single flat point at
                        // XSerial 0 and is announced as New rather than Update.
                        lock (this.dataCache)
                        {
                            CandleLine newData = new CandleLine();
                            newData.Add(new CandlePoint()
                            {
                                Open = sockresult.CurrentPrice,
                                High = sockresult.CurrentPrice,
                                Low = sockresult.CurrentPrice,
                                Close = sockresult.CurrentPrice,
                                Time = sockresult.CurrentTime,
                                XSerial = 0
                            });

                            this.dataCache[key] = newData;//引用赋值
                        }

                        //通知客户端更新
                        this.datacenter.RasieDataChanged(DataType.Candle, ChangedType.New, key, this.dataCache[key]);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 请求并缓存处理
        /// </summary>
        /// <param name="key"></param>
        public void Handler(string key)
        {
            try
            {
                // Keys that are malformed, or that get no bars or throw during the fetch, come
                // back with a null value and are ignored below.
                var kv = this.HistoryDataRequest(key);
                if (kv.Key != null && kv.Value != null)
                {
                    try
                    {
                        //将数据存入数据中心
                        datacenter.SetData<CandleLine>(DataType.Candle, kv.Key, kv.Value);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 从历史数据请求K线数据
        /// </summary>
        /// <param name="key"></param>
        private KeyValuePair<string, CandleLine> HistoryDataRequest(string key)
        {
            try
            {
                // Position 0 is the symbol and position 1 the cycle code; keys with fewer than two
                // parts cannot be requested.
                var symbolInfo = key.Split('_');
                if (symbolInfo == null || symbolInfo.Length < 2)
                {
                    return new KeyValuePair<string, CandleLine>(key, null);
                }

                string symbolName = symbolInfo[0];

                //此处并不是真正的cycle值，如1日真正的值是1440分钟，需要在config中进行转换
                int interval = this.CycleToMins(symbolInfo[1]);

                //改变为正常值
                int value = optionTypeChangedByMins(interval);

                var type = CycleHelper.CycleTypeTranslate(symbolInfo[1]);

                // Each request gets a fresh GUID as its Id and asks for 1000 bars of the
                // translated periodicity.
                var selectionParameters = new HistoryRequest
                {
                    Selection = new HistoryParameters
                    {
                        Id = Guid.NewGuid().ToString(),
                        Symbol = new SymbolItem { Symbol = symbolName },
                        Interval = value,
                        BarsCount = 1000,
                        Periodicity = type
                    }
                };

                var historyResult = (HistoryResponse)this.client.HistoryHandle(selectionParameters);
                if (historyResult == null || historyResult.Bars == null || historyResult.Bars.Length == 0)
                {
                    return new KeyValuePair<string, CandleLine>(key, null);
                }

                int pointCount = historyResult.Bars.Length;

                // The reference price falls back in order: yesterday's close, today's open, the
                // first bar dated today, then the latest bar. Each step runs only when
                // the previous one returned 0 or found nothing.
                double preDayPrice = (double)this.client.QueryYesterdayClosePrice(symbolName);

                if (preDayPrice == 0)
                {
                    preDayPrice = (double)this.client.QueryTodayOpenPrice(symbolName);
                    if (preDayPrice == 0)
                    {
                        //取出今日的第一条数据即可,还可以解决夜盘问题
                        var todayResults = historyResult.Bars.ToList().FindAll(n => n.Date >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0) && n.Date <= new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59));
                        if (todayResults != null && todayResults.Count > 0)
                        {
                            preDayPrice = todayResults.First().Open;
                        }
                        else//没有就初始化（设置为当前时间数据的开盘价）
                        {
                            // Uses the open of the last bar returned when there are no bars for
                            // today.
                            preDayPrice = historyResult.Bars.Last().Open;
                        }
                    }
                }

                var temp = new CandleLine();

                int xSerial = 0;
                var tempHigh = historyResult.Bars.ToList().Max(n => n.High);
                // Find returns the first bar holding the extreme value when several share it.
                var maxBar = historyResult.Bars.ToList().Find(n => n.High == tempHigh);//涨停值
                var tempLow = historyResult.Bars.ToList().Min(n => n.Low);
                var minBar = historyResult.Bars.ToList().Find(n => n.Low == tempLow);//跌停值

                //时间相差天数
                int maxBarDays = (int)(maxBar.Date - DateTime.Now).TotalDays + 1;
                int minBarDays = (int)(minBar.Date - DateTime.Now).TotalDays + 1;

                //瑕疵数据需要处理，美股，A股
                if (tempLow < (preDayPrice / Math.Pow(0.9, minBarDays)))
                {
                    historyResult.Bars.ToList().Find(n => n.Low == tempLow).Low = Math.Min(minBar.Open, minBar.Close);
                }

                // Same test for the high: with a reference price of 100 and maxBarDays of -1, the
                // threshold is 100 / 1.1^-1 = 110, and a higher high is replaced by the larger of
                // that bar's open and close.
                if (tempHigh > (preDayPrice / Math.Pow(1.1, maxBarDays)))
                {
                    historyResult.Bars.ToList().Find(n => n.High == tempHigh).High = Math.Max(maxBar.Open, maxBar.Close);
                }

                for (int i = 0; i < pointCount; i++)
                {
                    //周六凌晨四点过后不再收盘，直到周一9:30
                    if (historyResult.Bars[i].Date.DayOfWeek == DayOfWeek.Saturday && historyResult.Bars[i].Date.TimeOfDay >= TimeSpan.Parse("4:00")) { continue; }
                    if (historyResult.Bars[i].Date.DayOfWeek == DayOfWeek.Sunday) { continue; }
                    if (historyResult.Bars[i].Date.DayOfWeek == DayOfWeek.Monday && historyResult.Bars[i].Date.TimeOfDay < TimeSpan.Parse("9:30")) { continue; }

                    var historyPoint = historyResult.Bars[i];
                    //若是当前时间戳上一条数据相同，将其进行覆盖处理
                    if (i > 0 && historyResult.Bars[i].Date == historyResult.Bars[i - 1].Date)
                    {
                        //不相等条件放宽松，因为，高开低收数值会略微有变化
                        if (historyResult.Bars[i].Close != historyResult.Bars[i].Open || historyResult.Bars[i].Close != historyResult.Bars[i].Low || historyResult.Bars[i].Close != historyResult.Bars[i].High)
                        {
                            var point = new CandlePoint()
                            {
                                Open = historyPoint.Open,
                                Close = historyPoint.Close,
                                High = historyPoint.High,
                                Low = historyPoint.Low,
                                ChangeValue = historyPoint.Close - preDayPrice,
                                //涨幅比 （当前收盘价-上个交易日收盘价）/上个交易日收盘价
                                ChangeRatio = ((historyPoint.Close - preDayPrice) / preDayPrice) * 100,
                                Average = (historyPoint.Open + historyPoint.Close + historyPoint.High + historyPoint.Low) / 4,
                                Timestamp = historyPoint.Date.ConvertToUnixTime(),
                                Time = historyPoint.Date,
                                XSerial = xSerial - 1
                            };
                            temp[temp.Count - 1] = point;
                        }
                    }
                    else
                    {
                        temp.Add(new CandlePoint()
                        {
                            Open = historyResult.Bars[i].Open,
                            Close = historyResult.Bars[i].Close,
                            High = historyResult.Bars[i].High,
                            Low = historyResult.Bars[i].Low,
                            ChangeValue = historyResult.Bars[i].Close - preDayPrice,
                            //涨幅比 （当前收盘价-上个交易日收盘价）/上个交易日收盘价
                            ChangeRatio = ((historyResult.Bars[i].Close - preDayPrice) / preDayPrice) * 100,
                            Average = (historyResult.Bars[i].Open + historyResult.Bars[i].Close + historyResult.Bars[i].High + historyResult.Bars[i].Low) / 4,
                            Timestamp = historyResult.Bars[i].Date.ConvertToUnixTime(),
                            Time = historyResult.Bars[i].Date,
                            XSerial = xSerial
                        });
                        // The serial grows only when a point is appended, so XSerial stays a
                        // gapless index from 0 over the kept bars.
                        xSerial++;
                    }
                }

                return new KeyValuePair<string, CandleLine>(key, temp);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }

            return new KeyValuePair<string, CandleLine>(key, null);
        }

        /// <summary>
        /// 周期对应分钟常量
        /// </summary>
        /// <param name="value"></param>
        private int CycleToMins(string value)
        {
            // 1 is returned when the setting is missing, has no entry whose value matches the
            // cycle, or reading it throws.
            int defaultValue = 1;
            try
            {
                string[] optionType = ConfigHelper.GetAppsettingValue("optionType", ';');
                if (optionType != null && optionType.Length > 0)
                {
                    // The "optionType" setting is split on ';' into entries and each entry on ':'
                    // into a key and value; the cycle code is matched against the values, and the
                    // first matching key is translated into minutes.
                    var temp = ConfigHelper.GetValues(optionType, ':').Where(q => q.Value == value).Select(q => q.Key);
                    if (temp != null && temp.Count() > 0)
                    {
                        defaultValue = CycleHelper.CycleValueTranslate(temp.First());
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }

            return defaultValue;
        }

        /// <summary>
        /// 将接受到的最小单位(分钟)，周期进行转换
        /// </summary>
        /// <param name="minsValue"></param>
        private int optionTypeChangedByMins(int minsValue)
        {
            try
            {
                // Whole hours come from integer division, so 90 gives 1; values up to 60 pass
                // through unchanged.
                if (minsValue > 60 && minsValue < 1440)//小时的情况
                {
                    return minsValue / 60;
                }
                else if (minsValue >= 1440)//日
                {
                    // Days come from integer division as well: 2880 gives 2, and 2000 gives 1.
                    return minsValue / 1440;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }

            return minsValue;//不变
        }

        /// <summary>
        /// 重置处理
        /// </summary>
        public void Reset(DataType datatype)
        {
            try
            {
                //若指令是reset时，则清除所有的缓存
                if (datatype == DataType.Reset && this.dataCache != null)
                {
                    // The whole cache is cleared only for DataType.Reset; any other type leaves it
                    // as it is, and later reads fetch history again.
                    this.dataCache.Clear();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
