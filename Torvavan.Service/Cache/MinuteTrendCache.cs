/*
 * Keeps one-minute price lines (CandleLine) per symbol in memory and builds them from the history
 * service. On a Get miss, GetMinuteTrend requests the minute bars since midnight and keeps only
 * those inside the trading window from GetDefaultTime. It turns each bar into a point with its
 * change against the previous close, and Handler passes the finished line to the DataCenter
 * through SetData. Set stores MinuteTrend lines and folds Instant price ticks into a copy of the
 * cached line, then raises a change event. closeCache holds each symbol's previous close per day,
 * and Reset clears only minCahe.
 */
using Torvavan.Common;
using Torvavan.Models;
using Torvavan.Models.DBModels;
using Torvavan.Service.HistoryDataServiceRef;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Torvavan.Service.Cache
{
    internal class MinuteTrendCache : ICache
    {
        DataCenter datacenter;
        public MinuteTrendCache(DataCenter datacenter) {  this.datacenter = datacenter; 
        }

        /// <summary>
        /// Holds one line per symbol. Get reads it, Set and UpdateMinCacheByInstant replace
        /// entries, and Reset empties it.
        /// </summary>
        private ConcurrentDictionary<string, CandleLine> minCahe = new ConcurrentDictionary<string, CandleLine>();
        /// <summary>
        /// Keys are the symbol plus today's date as yyyyMMdd, so the first load on a new day misses
        /// and fetches again. Nothing removes entries, Reset included.
        /// </summary>
        private ConcurrentDictionary<string, double> closeCache = new ConcurrentDictionary<string, double>();

        HistoryServiceClient client = new HistoryServiceClient();
        public DataType DataType
        {
            get { return DataType.MinuteTrend; }
        }
        public T Get<T>(string key) where T : class
        {
            try
            {                
                // A reload happens when the key is absent, the stored line is null, or the line
                // has at most one point. A line seeded by a single tick in UpdateMinCacheByInstant
                // therefore gets replaced by a full history load on the next Get.
                if (!minCahe.ContainsKey(key) || (minCahe.ContainsKey(key) && minCahe[key] == null || (minCahe.ContainsKey(key) && minCahe[key].Count <= 1)))
                {
                    // Handler never writes minCahe itself. The lookup below finds a line only if
                    // one has been stored through Set by then; otherwise Get returns null.
                    Handler(key);
                }
                CandleLine value;
                // The `as T` cast yields null when T is not compatible with CandleLine.
                if (minCahe.TryGetValue(key,out value)) { return value as T; }
            }
            catch (Exception ex)
            {
                // The error is logged and execution falls through to the null return.
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        public void Handler(string key)
        {
            try
            {
                var data = GetMinuteTrend(key);
                // Only a non-null line is forwarded, so a failed or empty fetch leaves any
                // existing cache entry unchanged.
                if (data.Key!=null && data.Value!=null)
                {
                    datacenter.SetData<CandleLine>(DataType.MinuteTrend, data.Key, data.Value);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private KeyValuePair<string, CandleLine> GetMinuteTrend(string key)
        {
            try
            {
                                                  //key参数为单个股票代码，返回该股票走势数据
                HistoryRequest request = new HistoryRequest();
                request.Selection = new HistoryParameters() { Id = Guid.NewGuid().ToString() };
                request.Selection.Symbol = new SymbolItem() { Symbol = key };
                // Interval 1 together with Periodicity.Minutely asks for one-minute bars.
                request.Selection.Interval = 1;
                //计算k线数量
                var marketDateTime = DateTime.Now;
                var d = new DateTime(marketDateTime.Year, marketDateTime.Month, marketDateTime.Day, 0, 0, 0);
                // The bar count is the number of whole minutes since midnight. At 10:15 this is
                // 615, and just after midnight it is 0.
                int barscount = (int)(DateTime.Now - d).TotalMinutes;
                request.Selection.BarsCount = barscount;
                request.Selection.Periodicity = Periodicity.Minutely;
                var response = client.HistoryHandle(request) as HistoryResponse;
                // With no bars the line is null, which Handler ignores.
                if (response==null  || response.Bars == null || response.Bars.Length == 0)
                {
                    return new KeyValuePair<string, CandleLine>(key, null);
                }
                int serial = 0;
                double PreClose = 0;
                // Yesterday's close is fetched remotely only on the first load of a symbol each day;
                // later reloads that day reuse the cached value.
                string closeKey = key + "_" + DateTime.Today.ToString("yyyyMMdd");
                if (!closeCache.TryGetValue(closeKey, out PreClose)) {
                    // A fetched value of 0 falls through to the open-price fallback below.
                    PreClose = Convert.ToDouble(client.QueryYesterdayClosePrice(key));
                }    //响应bar 
                TradeTime stockTradeTime = GetDefaultTime(key);
                CandleLine line = new CandleLine();
                     //bar集合分为前5周期，后面连续 周期
                List<Bar> barlist = response.Bars.ToList().FindAll(n => n.Date >= stockTradeTime.StartTime && n.Date <= stockTradeTime.EndTime);
                // An empty filtered list makes barlist[0] throw. The catch below logs it and the
                // method returns a null line.
                if (PreClose == 0)   //1分钟k线没有开盘价时，先要获取开盘价，才能算出涨跌
                {
                    PreClose = barlist[0].Open;
                }
                // The stored value can be the fallback open price, so later reloads that day reuse
                // that fallback too.
                closeCache[closeKey] = PreClose;

                // Each point's change is measured against PreClose. For example, PreClose 10 and
                // Close 10.5 give ChangeValue 0.5 and ChangeRatio 5.
                for (int i = 0; i < barlist.Count; i++)
                {
                    var bar = barlist[i];
                    // Bars with the same timestamp as the previous one replace the last point
                    // instead of adding a new one, keeping its XSerial. Serial is not advanced,
                    // so XSerial stays contiguous.
                    if (i > 0 && barlist[i].Date == barlist[i - 1].Date) //更改最近一条数据
                    {
                        // A flat duplicate bar (Open, High, Low and Close all equal) is skipped,
                        // so the earlier point for that minute is kept.
                        if (!(barlist[i].Close == barlist[i].Open && barlist[i].Close == barlist[i].Low && barlist[i].Close == barlist[i].High))
                        {
                            // A replacing point's Average is the mean of closes i through i-4 when
                            // i is 5 or more. Earlier indexes use the OHLC mean, e.g. Open 10,
                            // Close 11, High 12, Low 9 gives 10.5.
                            CandlePoint point = new CandlePoint()
                            {
                                Open = bar.Open,
                                Close = bar.Close,
                                High = bar.High,
                                Low = bar.Low,
                                ChangeValue = bar.Close - PreClose,
                                ChangeRatio = (bar.Close - PreClose) / PreClose * 100,
                                Average = (i < 5 ? ((bar.Open + bar.Close + bar.High + bar.Low) / 4) : (barlist[i].Close + barlist[i - 1].Close + barlist[i - 2].Close + barlist[i - 3].Close + barlist[i - 4].Close) / 5),
                                Timestamp = bar.Date.ConvertToUnixTime(),
                                Time = bar.Date,
                                XSerial = serial - 1
                            };
                            // The line cannot be empty here, because index 0 always takes the add
                            // branch.
                            line[line.Count - 1] = point;
                        }
                    }
                    else //新增
                    {
                        // For i of 5 or more, Average is the previous four closes plus this bar's
                        // high/low midpoint, divided by 5. For example, closes 10, 10, 11, 11 with
                        // High 12 and Low 10 give (42 + 11) / 5 = 10.6.
                        line.Add(new CandlePoint()
                        {
                            Open = barlist[i].Open,
                            Close = barlist[i].Close,
                            High = barlist[i].High,
                            Low = barlist[i].Low,
                            ChangeValue = barlist[i].Close - PreClose,
                            ChangeRatio = (barlist[i].Close - PreClose) / PreClose * 100,
                            Average = (i < 5 ? ((barlist[i].Open + barlist[i].Close + barlist[i].High + barlist[i].Low) / 4) : (barlist[i - 1].Close + barlist[i - 2].Close + barlist[i - 3].Close + barlist[i - 4].Close + (barlist[i].Low + barlist[i].High) / 2) / 5), 
                            Timestamp = barlist[i].Date.ConvertToUnixTime(),
                            Time = barlist[i].Date,
                            XSerial = serial
                        });
                        // serial advances only when a point is added.
                        serial++;
                    }
                }

                return new KeyValuePair<string, CandleLine>(key, line);
            }

            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return new KeyValuePair<string, CandleLine>(key, null);
        }

        public void Init()
        {
        }

        public void Set<T>(DataType datatype, string key, T data) where T : class
        {
            try
            {
                // Data that is not a CandleLine is stored as null, which Get treats as a reason to
                // reload.
                if (datatype == DataType.MinuteTrend) { minCahe[key] = data as CandleLine; }
                else if (datatype == DataType.Instant)
                {
                    // Instant data is a live tick that updates the existing line instead of
                    // replacing it.
                    UpdateMinCacheByInstant<T>(key, data);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void UpdateMinCacheByInstant<T>(string key, T data) where T : class
        {
            try
            {
                var instant = data as SocketResult;
                // Ticks for symbols whose line has not been loaded yet are dropped.
                if (!minCahe.ContainsKey(key))
                {
                    return;
                }
                CandleLine candle ;
                if (minCahe.TryGetValue(key,out candle))
                {
                    int count = candle.Count;
                    // New points go into this copy, not into the line object already held in the
                    // cache.
                    var pcandle = new CandleLine();
                    for (int i = 0; i < count; i++)
                    {
                        pcandle.Add(candle[i]);
                    }
                    // An empty line is seeded with a single point whose fields all equal the tick
                    // price. This raises ChangedType.New instead of Update.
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
                        lock (minCahe)
                        {
                            minCahe[key] = pcandle;
                        }
                        datacenter.RasieDataChanged(DataType.MinuteTrend, ChangedType.New, key, pcandle);
                        return;
                    }
                    // lastbar is read from the copy, and its edits reach the copy only through the
                    // write-back below.
                    var lastbar = pcandle[count - 1];
                    // The prior point's average; a line of one point uses its own.
                    var prevBarAverage = pcandle[Math.Max(count - 2, 0)].Average;
                    // The time is truncated to the start of its minute. For example, 10:15:40
                    // becomes 10:15:00.
                    lastbar.Time = new DateTime(lastbar.Time.Year, lastbar.Time.Month, lastbar.Time.Day, lastbar.Time.Hour, lastbar.Time.Minute, 0);
                    // A tick at 10:15:55 is 55 s after 10:15:00 and updates the same point. A tick
                    // at 10:16:05 is 65 s after and starts a new point.
                    if ((instant.CurrentTime - lastbar.Time).TotalSeconds < 60)
                    {                                                           //同一周期
                        if(lastbar.High < instant.CurrentPrice) { lastbar.High = instant.CurrentPrice; }
                        if (lastbar.Low > instant.CurrentPrice) { lastbar.Low = instant.CurrentPrice; }

                        lastbar.Time = instant.CurrentTime;
                        // Average uses the previous Close, so it must be computed before Close is
                        // overwritten on the next line. Open is never changed by a tick.
                        lastbar.Average = (instant.CurrentPrice + lastbar.Close + prevBarAverage) / 3;
                        lastbar.Close = instant.CurrentPrice;

                        // The edited point is written back into the copy.
                        pcandle[count - 1] = lastbar;
                    }
                    else
                    {
                        // The new point continues the numbering from the last point's XSerial, not
                        // from the point count.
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
                    // Both replacements in this method lock the dictionary object. Get and Set do
                    // not take this lock.
                    lock (minCahe)
                    {
                        minCahe[key] = pcandle;
                    }
                    // The change event is raised only after the new line is stored.
                    datacenter.RasieDataChanged(DataType.MinuteTrend, ChangedType.Update, key, pcandle);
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
                // Only DataType.Reset clears the cache, and closeCache is left untouched.
                if (datatype == DataType.Reset && minCahe != null)
                {
                    minCahe.Clear();
                }        
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 获取默认交易时间
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private TradeTime GetDefaultTime(string key)
        {
            // On an exception this returns null, so reading StartTime in GetMinuteTrend throws and
            // that method logs and returns null.
            TradeTime dt = null;
            try
            {
                var time=DateTime.Now;
                // After 9:30 the window runs from today 9:30 to 02:00 tomorrow. At 10:00 on the
                // 15th, that is 15th 9:30 to 16th 02:00.
                if (time.TimeOfDay > TimeSpan.Parse("9:30"))
                {
                    // On the last day of the month, the end is built as the 1st at 02:00 plus one
                    // month, because Day + 1 would be out of range.
                    if (time.Day == DateTime.DaysInMonth(time.Year, time.Month))
                    {
                        dt = new TradeTime()
                        {
                            StockCode = key,
                            StartTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 9, 30, 0),
                            EndTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1, 2, 0, 0).AddMonths(1)
                        };
                    }
                    else
                    {
                        dt = new TradeTime()
                        {
                            StockCode = key,
                            StartTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 9, 30, 0),
                            EndTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day + 1, 2, 0, 0)
                        };
                    }
                }
                else
                {
                    // Before 9:30 the window runs from yesterday 9:30 to 02:00 today. On the 1st,
                    // yesterday is the last day of the previous month, e.g. 1 March starts on 28
                    // or 29 February.
                    if (time.Day == 1)
                    {
                        var lastMonth = DateTime.Now.AddMonths(-1);
                        int days = DateTime.DaysInMonth(lastMonth.Year, lastMonth.Month);
                        dt = new TradeTime()
                        {
                            StockCode = key,
                            StartTime = new DateTime(lastMonth.Year, lastMonth.Month, days, 9, 30, 0),
                            EndTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 2, 0, 0)
                        };
                    }
                    else
                    {
                        dt = new TradeTime()
                        {
                            StockCode = key,
                            StartTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day - 1, 9, 30, 0),
                            EndTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 2, 0, 0)
                        };
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return dt;
        }


    }
}
