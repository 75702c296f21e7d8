/*
 * Keeps multi-day one-minute trend lines per symbol and day count, and keeps them current from
 * live ticks. Get loads a missing key through Handler, which asks GetMultiMinuteData to build the
 * line from history bars and then stores it through the data center. Set stores a whole line for
 * MultiMinuteTrend data. For Instant data it updates each cached key for the tick's symbol,
 * replacing that line under its key and raising a change event. Reference closes are cached per
 * symbol and day, so every day count of one symbol shares them.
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
    /// Caches multi-day minute lines keyed as symbol_days, e.g. account_7. One tick updates every
    /// key for its symbol.
    /// </summary>
    internal class MultiMinuteTrendCache : ICache
    {
        /// <summary>
        /// Used to store freshly loaded lines and to raise change events after tick updates.
        /// </summary>
        DataCenter datacenter;
        /// <summary>
        /// 初始化多周期逐一线缓存，key(如account_7)
        /// </summary>
        /// <param name="datacenter"></param>
        public MultiMinuteTrendCache(DataCenter datacenter) { this.datacenter = datacenter; }
        /// <summary>
        /// A tick update puts a new CandleLine under the key rather than editing the stored one in
        /// place.
        /// </summary>
        private ConcurrentDictionary<string, CandleLine> multiMinCahe = new ConcurrentDictionary<string, CandleLine>();
        /// <summary>
        /// Keyed as symbol_yyyyMMdd, so keys such as account_3 and account_7 share one reference
        /// close for the day. Reset does not clear it.
        /// </summary>
        private ConcurrentDictionary<string, double> closeCache = new ConcurrentDictionary<string, double>();
        /// <summary>
        /// Serves both the history bar requests and the yesterday-close and today-open queries.
        /// </summary>
        HistoryServiceClient client = new HistoryServiceClient();
        /// <summary>
        /// Not read anywhere in this class.
        /// </summary>
        private double MaxDays=5;
        public DataType DataType
        {
            get { return DataType.MultiMinuteTrend; }
        }

        public T Get<T>(string key) where T : class
        {
            try
            {                                   
                // Unlike the single-day cache, any existing entry is returned as is, even null or
                // empty; only a missing key triggers a load.
                if (!multiMinCahe.ContainsKey(key))
                {
                    Handler(key);
                }
                CandleLine value;
                // Gives null when the load stored nothing, and the key is still absent, so the
                // next Get tries again.
                if (multiMinCahe.TryGetValue(key, out value)) { return value as T; }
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
                bool success;
                // Success is false on an empty response or on any exception, and then nothing is
                // stored.
                var data = GetMultiMinuteData(key, out success);
                if (success)
                {
                    if (data.Key != null && data.Value != null)
                    {
                        // Stored through the data center instead of writing multiMinCahe directly.
                        datacenter.SetData<CandleLine>(DataType.MultiMinuteTrend, data.Key, data.Value);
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
                // Only DataType.Reset clears the lines; the cached reference closes stay.
                if (datatype == DataType.Reset && multiMinCahe != null)
                {
                    multiMinCahe.Clear();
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
                if (datatype == DataType.MultiMinuteTrend)
                {
                    // A value that is not a CandleLine is stored as null, and Get then returns
                    // that null without reloading.
                    multiMinCahe[key] = data as CandleLine;
                }
                else if (datatype == DataType.Instant)
                {
                    // The key here is a bare symbol, which is matched against the part of each
                    // cached key before the underscore.
                    UpdateMultiMinCacheByInstant(key, data);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void UpdateMultiMinCacheByInstant<T>(string key, T data) where T : class
        {
            try
            {            
                if (data == null)
                {
                    return;
                }
                if (multiMinCahe != null)
                {
                    // Keys are snapshotted on each pass, so entries added or removed during the
                    // loop can shift indexes. A key without an underscore still matches on its
                    // whole text.
                    for (int i = 0; i < multiMinCahe.Keys.Count; i++)
                    {
                        // The key list is rebuilt on each pass, and i indexes that fresh snapshot.
                        var selected = multiMinCahe.Keys.ToList()[i];  //交易介质+周期         
                        var splits = selected.Split('_');
                        // For example, key account matches account_3 and account_7 but not
                        // account2_7.
                        if (key == splits[0])
                        {
                            UpdateMultiCache(selected, data);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void UpdateMultiCache<T>(string itemKey, T data) where T : class
        {
            try
            {
                var instant = data as SocketResult;
                CandleLine candle;
                if (multiMinCahe.TryGetValue(itemKey, out candle))
                {
                    int count = candle.Count;
                    // Copies the existing points into a new line, so the stored line can be
                    // replaced whole under the key.
                    var pcandle = new CandleLine();
                    for (int i = 0; i < count; i++)
                    {
                        pcandle.Add(candle[i]);
                    }
                    // An empty cached line is seeded with one point at the tick price and
                    // announced as New.
                    if (count <= 0)
                    {
                        pcandle.Add(new CandlePoint()
                        {
                            High = instant.CurrentPrice,
                            Low = instant.CurrentPrice,
                            Close = instant.CurrentPrice,
                            Open = instant.CurrentPrice,
                            Average = instant.CurrentPrice,
                            Time = instant.CurrentTime
                        });
                        lock (multiMinCahe)
                        {
                            multiMinCahe[itemKey] = pcandle;
                        }
                        datacenter.RasieDataChanged(DataType.MultiMinuteTrend, ChangedType.New, itemKey, pcandle);
                        return;
                    }
                    var lastbar = pcandle[count - 1];
                    // The prior point's average; a line of one point uses its own.
                    var prevBarAverage = pcandle[Math.Max(count - 2, 0)].Average;
                    // Truncates to the minute so the 60-second test counts from the start of the
                    // point's minute. For example, 14:03:27 becomes 14:03:00, and a tick at
                    // 14:04:05 is 65 seconds later, so it starts a new point.
                    lastbar.Time = new DateTime(lastbar.Time.Year, lastbar.Time.Month, lastbar.Time.Day, lastbar.Time.Hour, lastbar.Time.Minute, 0);
                    if ((instant.CurrentTime - lastbar.Time).TotalSeconds < 60)
                    {                                                           //同一周期
                        if (lastbar.High < instant.CurrentPrice) { lastbar.High = instant.CurrentPrice; }
                        if (lastbar.Low > instant.CurrentPrice) { lastbar.Low = instant.CurrentPrice; }
                        lastbar.Time = instant.CurrentTime;
                        // With a tick at 10.2, an old close of 10.0 and a prior average of 9.9,
                        // the average becomes (10.2 + 10.0 + 9.9) / 3 ≈ 10.03, computed before
                        // Close is overwritten.
                        lastbar.Average = (instant.CurrentPrice + lastbar.Close + prevBarAverage) / 3;
                        lastbar.Close = instant.CurrentPrice;

                        pcandle[count - 1] = lastbar;
                    }
                    else
                    {
                        // A tick in a later minute opens a new point at its price, one XSerial
                        // past the last point.
                        pcandle.Add(new CandlePoint()
                        {
                            High = instant.CurrentPrice,
                            Low = instant.CurrentPrice,
                            Close = instant.CurrentPrice,
                            Open = instant.CurrentPrice,
                            Average = (instant.CurrentPrice + lastbar.Close + prevBarAverage) / 3,
                            Time = instant.CurrentTime,
                            XSerial = lastbar.XSerial + 1
                        });
                    }
                    lock (multiMinCahe)
                    {
                        multiMinCahe[itemKey] = pcandle;
                    }
                    // The Update event carries the whole replaced line, not just the changed
                    // point.
                    datacenter.RasieDataChanged(DataType.MultiMinuteTrend, ChangedType.Update, itemKey, pcandle);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private KeyValuePair<string, CandleLine> GetMultiMinuteData(string key, out bool Success)
        {
            try
            {
                // Parts after the second one are ignored. Because the day count is parsed as a
                // double, a fractional value such as 0.5 is accepted.
                var splits = key.Split('_');
                var symbol = splits[0];
                // A key with no underscore or a non-numeric day part throws here, so nothing is
                // loaded for that key.
                var days = double.Parse(splits[1]);
                HistoryRequest request = new HistoryRequest();
                request.Selection = new HistoryParameters() { Id = Guid.NewGuid().ToString() };
                request.Selection.Symbol = new SymbolItem() { Symbol = symbol };
                request.Selection.Interval = 1;

                //计算k线数量 
                var marketDateTime = DateTime.Now;
                // Today at 9:30 is the anchor that both the start time and the opening-minute
                // fallback are measured from.
                var tempTime = new DateTime(marketDateTime.Year, marketDateTime.Month, marketDateTime.Day, 9, 30, 0);
                // The start is the given number of days back at 9:30.
                var starttime = tempTime.AddDays(-days);

                // If the start lands on a Sunday, or its weekday number is later than today's
                // (meaning the span crossed a weekend), two more days are added to cover it. For
                // example, Monday back 1 day gives Sunday, which moves to Friday 9:30.
                if(starttime.DayOfWeek==DayOfWeek.Sunday|| starttime.DayOfWeek > tempTime.DayOfWeek)
                {
                    // For example, Tuesday back 3 days gives Saturday, whose weekday number is
                    // later than Tuesday's, so the start moves 5 days back to Thursday 9:30.
                    starttime = tempTime.AddDays(-days-2);
                }

                // The count covers every minute from the start to now, not just trading minutes.
                // For example, a start on Friday at 9:30 and a request on Monday at 10:00 give
                // 4350 bars.
                int barscount = (int)(DateTime.Now - starttime).TotalMinutes;
                request.Selection.BarsCount = barscount;
                request.Selection.Periodicity = Periodicity.Minutely;
                var response = client.HistoryHandle(request) as HistoryResponse;
                if (response == null || response.Bars == null || response.Bars.Length == 0)
                {
                    Success = false;
                    return new KeyValuePair<string, CandleLine>(key, null);
                }
                int serial = 0;
                double PreClose = 0;
                string closeKey = symbol + "_" + DateTime.Today.ToString("yyyyMMdd");
                if (!closeCache.TryGetValue(closeKey,out PreClose)) {
                    PreClose = Convert.ToDouble(client.QueryYesterdayClosePrice(symbol));
                }    //响应bar 
                // The fallback order is yesterday's close, then today's open from the service,
                // then the close of the bar between 9:30 and 9:31 today, else of the latest bar.
                if (PreClose == 0)   //1分钟k线没有开盘价时，先要获取开盘价，才能算出涨跌
                {
                    // Reached only when yesterday's close came back as zero, or was cached as
                    // zero.
                    PreClose = Convert.ToDouble(client.QueryTodayOpenPrice(symbol));         //第一位就是今天9：30开盘价
                    if (PreClose == 0)
                    {
                        // When no bar falls in that minute, the latest bar's close is taken.
                        PreClose = (response.Bars.ToList().Find(n => n.Date >= tempTime && n.Date <= tempTime.AddMinutes(1)) ?? response.Bars.Last()).Close;
                    }
                }
                // The value is cached even when it came from a fallback, so later loads of this
                // symbol today reuse it without querying again.
                closeCache[closeKey] = PreClose;
                CandleLine line = new CandleLine();
                       //bar集合分为前5周期，后面连续 周期
                List<Bar> barlist = response.Bars.ToList().FindAll(n => n.Date >= starttime);
                for (int i = 0; i < barlist.Count; i++)
                {
                    // ChangeRatio is a percentage; a close of 10.5 against a reference of 10 gives
                    // 5.
                    line.Add(new CandlePoint()
                    {
                        Open = barlist[i].Open,
                        Close = barlist[i].Close,
                        High = barlist[i].High,
                        Low = barlist[i].Low,
                        ChangeValue = barlist[i].Close - PreClose,
                        ChangeRatio = (barlist[i].Close - PreClose) / PreClose * 100,
                        Average = (i < 6 ? ((barlist[i].Open + barlist[i].Close + barlist[i].High + barlist[i].Low) / 4) : (barlist[i - 1].Close + barlist[i - 2].Close + barlist[i - 3].Close + barlist[i - 4].Close + (barlist[i].Low + barlist[i].High) / 2) / 5),
                        Timestamp = barlist[i].Date.ConvertToUnixTime(),
                        Time = barlist[i].Date,
                        XSerial = serial
                    });
                    serial++;
                }
                // Success is true even when no bar fell after the start, in which case Handler
                // stores an empty line.
                Success = true;
                return new KeyValuePair<string, CandleLine>(key, line);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            Success = false;
            return new KeyValuePair<string, CandleLine>(key, null);
        }
    }
}
