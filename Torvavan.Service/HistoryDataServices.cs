/*
 * Fetches bars from the history service and turns them into CandleLine series of CandlePoint.
 * RequestHistory drops bars from Saturday after 02:00 until Monday 09:30. RequestMinuteData keeps
 * only bars inside the symbol's configured trading window for today. Both merge bars that share a
 * timestamp into one point and measure change against the previous close; when that is zero they
 * use the first bar's open. Trading windows come from the stockCode and tradeTime app settings and
 * are cached per symbol in a static dictionary shared by every instance.
 */
using Torvavan.Common;
using Torvavan.Models;
using Torvavan.Service.HistoryDataServiceRef;
using System;
using System.Configuration;
using System.Timers;
using System.Reflection;

namespace Torvavan.Service
{
    /// <summary>
    /// 历史数据服务
    /// </summary>
    public class HistoryDataServices:IHistoryDataServices
    {

        /// <summary>
        /// Null if construction failed. The request methods catch and log the resulting errors,
        /// while GetLastClosePrice and GetTodayOpenPrice pass them to their callers.
        /// </summary>
        private HistoryDataServiceRef.HistoryServiceClient client;

        /// <summary>
        /// 构造加载
        /// </summary>
        public HistoryDataServices()
        {
            try
            {
                client = new HistoryDataServiceRef.HistoryServiceClient();
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// K线历史数据请求
        /// </summary>
        public CandleLine RequestHistory(string stockName, int cycleValue, int datasLength, HistoryDataServiceRef.Periodicity cycleType)
        {
            // Points added before an exception stay in the returned line, so a failure partway
            // through gives a partial series rather than an empty one.
            CandleLine result = new CandleLine();
            try
            {
                HistoryRequest request = new HistoryDataServiceRef.HistoryRequest();

                //构造请求
                request.Selection = new HistoryDataServiceRef.HistoryParameters()
                {
                    Id = Guid.NewGuid().ToString(),
                };

                request.Selection.Symbol = new HistoryDataServiceRef.SymbolItem() { Symbol = stockName };
                request.Selection.Interval = cycleValue;
                request.Selection.BarsCount = datasLength;
                request.Selection.Periodicity = cycleType;

                //发送请求并获取响应
                HistoryResponse response = client.HistoryHandle(request) as HistoryResponse;
                // An empty or missing response returns an empty line before the previous close is
                // queried.
                if (response == null || response.Bars == null || response.Bars.Length == 0)
                {
                    return new CandleLine();
                }

                int length = response.Bars.Length;
                int serialNumber = 0;
                double preClose = (double)GetLastClosePrice(stockName);

                //如果数据库没有获取到昨日收盘价 则使用第一根线作为基准
                if (preClose == 0)
                {
                    // Example: the previous close is 0 and the first bar opens at 100, so a bar
                    // closing at 102 gets ChangeValue 2 and ChangeRatio 2. The first bar is used
                    // even if it is filtered out below. If its open is also 0, ChangeRatio becomes
                    // infinity or NaN, because double division does not throw.
                    preClose = response.Bars[0].Open;
                }


                for (int i = 0; i < length; i ++)
                {
                    //过滤周六早2点前的数据
                    if (response.Bars[i].Date.DayOfWeek == System.DayOfWeek.Saturday)
                    {
                        // Only bars strictly after 02:00 are dropped, so a Saturday bar at exactly
                        // 02:00 is kept.
                        if (response.Bars[i].Date.TimeOfDay > TimeSpan.Parse("2:00"))
                        {
                            continue;
                        }
                    }

                    //过滤周日全天数据
                    if (response.Bars[i].Date.DayOfWeek == System.DayOfWeek.Sunday)
                    {
                        continue;
                    }

                    //过滤周一早上九点半前的数据
                    if (response.Bars[i].Date.DayOfWeek == System.DayOfWeek.Monday)
                    {
                        // A Monday bar at exactly 09:30 is kept; one at 09:29 is dropped.
                        if (response.Bars[i].Date.TimeOfDay < TimeSpan.Parse("9:30"))
                        {
                            continue;
                        }
                    }


                    //得到一个历史数据
                    HistoryDataServiceRef.Bar bar = response.Bars[i];

                    // Comparing with the raw previous bar works because the filters above depend
                    // only on Date. A bar with the same time as a dropped bar is dropped too, so a
                    // match here means the last result point carries this time.
                    if (i > 0 && response.Bars[i].Date == response.Bars[i - 1].Date)
                    {
                        // A repeated time whose open, high, low and close are all equal is
                        // discarded, and the earlier point is kept. Otherwise the new bar replaces
                        // that point with XSerial serialNumber - 1, so the X position does not
                        // advance. Example: two 10:00 bars give one point with XSerial 0, and the
                        // next distinct time gets 1.
                        if (response.Bars[i].Close == response.Bars[i].Open && response.Bars[i].Close == response.Bars[i].Low && response.Bars[i].Close == response.Bars[i].High)
                        {
                            continue;
                            //若时间相同且最后一根为十字线丢掉
                        }

                        //若时间相同,则无须赋X值
                        var arg = new CandlePoint()
                        {
                            Open = bar.Open,
                            Close = bar.Close,
                            High = bar.High,
                            Low = bar.Low,
                            ChangeValue = bar.Close - preClose,
                            ChangeRatio = (bar.Close - preClose) / preClose * 100,
                            Average = (bar.Open + bar.Close + bar.High + bar.Low) / 4,
                            Timestamp = bar.Date.ConvertToUnixTime(),
                            Time = bar.Date,
                            XSerial =serialNumber - 1
                        };
                        //修改最后一根 使用相同时间的最后一根
                        result[result.Count- 1] = arg;
                        continue;
                    }

                    if (response.Bars[i].Date.DayOfWeek != System.DayOfWeek.Sunday)
                    {
                        // Average is the mean of the four prices: open 10, close 12, high 13 and
                        // low 9 give 11. ChangeRatio is a percentage: a previous close of 100 and
                        // a close of 103 give 3.
                        result.Add(new CandlePoint()
                        {
                            Open = response.Bars[i].Open,
                            Close = response.Bars[i].Close,
                            High = response.Bars[i].High,
                            Low = response.Bars[i].Low,
                            ChangeValue = response.Bars[i].Close - preClose,
                            ChangeRatio = (response.Bars[i].Close - preClose) / preClose * 100,
                            Average = (response.Bars[i].Open + response.Bars[i].Close + response.Bars[i].High + response.Bars[i].Low) / 4,
                            Timestamp = response.Bars[i].Date.ConvertToUnixTime(),
                            Time = response.Bars[i].Date,
                            XSerial = serialNumber
                        });
                        // Only added points advance the counter, so XSerial runs 0, 1, 2 with no
                        // gaps where bars were dropped or merged.
                        serialNumber++;
                    }

                }

                

            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }

            return result;
        }

        /// <summary>
        /// 获取昨日收盘价
        /// </summary>
        public decimal GetLastClosePrice(string stockName)
        {
            // There is no catch here, so service errors reach the caller. The request methods
            // catch them together with the rest of their work.
            return client.QueryYesterdayClosePrice(stockName);
        }

        /// <summary>
        /// 获取今日开盘价
        /// </summary>
        public decimal GetTodayOpenPrice(string stockName)
        {
            return client.QueryTodayOpenPrice(stockName);
        }


        /// <summary>
        /// Entries carry today's date in StartTime and EndTime. RequestMinuteData reuses an entry
        /// on the same day and otherwise calls GetTradeTime to rebuild it.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, TradeTime> TradeTimeList = new System.Collections.Generic.Dictionary<string, TradeTime>();

        /// <summary>
        /// 根据产品代码获取交易时间
        /// </summary>
        private TradeTime GetTradeTime(string stockName)
        {
            TradeTime result = new TradeTime();

            try
            {
                // The two settings are parallel comma lists matched by position; for example,
                // stockCode "A,B" pairs with tradeTime "09:30_15:00,21:00_02:00". If the counts
                // differ, nothing matches and null is returned. Only the whole value is trimmed,
                // so spaces after commas stay part of the entries. A missing setting throws here
                // and also ends in null.
                var codes = ConfigurationManager.AppSettings["stockCode"].Trim().Split(',');
                var spans = ConfigurationManager.AppSettings["tradeTime"].Trim().Split(',');
                string span = null;

                if (codes.Length == spans.Length)
                {
                    for (int i = 0, k = codes.Length; i < k; i++)
                    {
                        // If a code appears more than once, the last matching window wins. Any
                        // cached entry for the symbol is removed first and replaced below.
                        if (codes[i] == stockName)
                        {
                            span = spans[i];
                            result.StockCode = stockName;
                            if (TradeTimeList.ContainsKey(stockName))
                            {
                                TradeTimeList[stockName] = null;
                                TradeTimeList.Remove(stockName);
                            }
                        }
                    }
                }

                if (span != null)
                {
                    // A window is written "begin_end". Each part is parsed as a time, and only its
                    // hour, minute and second survive the rebuild below.
                    string[] times = span.Split('_');
                    var begin = DateTime.Parse(times[0]);
                    var end = DateTime.Parse(times[1]);

                    //大周星期换天逻辑
                    if (begin > end)
                    {
                        //周一开始只显示周一
                        if (DateTime.Now.DayOfWeek == DayOfWeek.Monday)
                        {
                            end = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                            result.IsAllowToQuery = true;
                        }
                        else if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday)
                        {
                            begin = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);

                            result.IsAllowToQuery = true;
                        }
                        else if (DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
                        {

                        }
                        else
                        {
                            begin = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            end = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                            result.IsAllowToQuery = true;
                        }
                    }
                    else
                    {
                        // A same-day window allows queries only from Monday to Friday, but its
                        // times are still stored on weekends.
                        if (DateTime.Now.DayOfWeek != DayOfWeek.Saturday && DateTime.Now.DayOfWeek != DayOfWeek.Sunday)
                        {
                            result.IsAllowToQuery = true;
                        }
                    }

                    //保留年月日，取到时分秒
                    begin = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, begin.Hour, begin.Minute, begin.Second);
                    end = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, end.Hour, end.Minute, end.Second);

                    result.StartTime = begin;
                    result.EndTime = end;

                    TradeTimeList[result.StockCode] = result;

                    return TradeTimeList[result.StockCode];
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }

            // Null results are not cached, so the settings are read again on each later request
            // for that symbol.
            return null;
        }

        /// <summary>
        /// 请求交易时间内分时历史数据
        /// </summary>
        public CandleLine RequestMinuteData(string stockName, int cycleValue, int datasLength, HistoryDataServiceRef.Periodicity cycleType)
        {
            // As in RequestHistory, points built before an exception are still returned.
            CandleLine result = new CandleLine();

            try
            {
                //构造请求
                HistoryRequest request = new HistoryDataServiceRef.HistoryRequest();

                request.Selection = new HistoryDataServiceRef.HistoryParameters()
                {
                    Id = Guid.NewGuid().ToString(),
                };

                request.Selection.Symbol = new HistoryDataServiceRef.SymbolItem() { Symbol = stockName };
                request.Selection.Interval = cycleValue;
                request.Selection.BarsCount = datasLength;
                request.Selection.Periodicity = cycleType;

                //发送请求并获取响应
                HistoryResponse response=  client.HistoryHandle(request) as HistoryResponse;
                if (response == null || response.Bars == null || response.Bars.Length == 0)
                {
                    return new CandleLine();
                }

                int length = response.Bars.Length;

                int serialNumber = 0;

                double preClose = (double)GetLastClosePrice(stockName);

                // Same fallback as RequestHistory: the first bar's open stands in when no previous
                // close is known.
                if(preClose == 0)
                {
                    preClose = response.Bars[0].Open;
                }

                TradeTime tradetime = null;

                // A cached window is reused only on the day it was computed for.
                if (TradeTimeList.ContainsKey(stockName) && TradeTimeList[stockName].StartTime.Date == DateTime.Today)
                {
                    tradetime = TradeTimeList[stockName];
                }
                else
                {
                    tradetime = GetTradeTime(stockName);
                }

                for (int i = 0; i < length; i ++)
                {
                    // The bounds are inclusive, and a null window keeps no bars, giving an empty
                    // line. The weekday filters of RequestHistory do not apply here; the window
                    // alone decides.
                    if (tradetime != null && response.Bars[i].Date >= tradetime.StartTime && response.Bars[i].Date <= tradetime.EndTime)
                    {
                        //得到一个历史数据
                        HistoryDataServiceRef.Bar bar = response.Bars[i];

                        // Same merge rule as RequestHistory. With a fixed window the filter
                        // depends only on Date, so a bar whose time matches a dropped predecessor
                        // is dropped as well.
                        if (i > 0 && response.Bars[i].Date == response.Bars[i - 1].Date)
                        {
                            if (response.Bars[i].Close == response.Bars[i].Open && response.Bars[i].Close == response.Bars[i].Low && response.Bars[i].Close == response.Bars[i].High)
                            {
                                continue;
                                //若时间相同且最后一根为十字线丢掉
                            }

                            //若时间相同,则无须赋X值
                            var arg = new CandlePoint()
                            {
                                Open = bar.Open,
                                Close = bar.Close,
                                High = bar.High,
                                Low = bar.Low,
                                ChangeValue = bar.Close - preClose,
                                ChangeRatio = (bar.Close - preClose) / preClose * 100,
                                Average = (bar.Open + bar.Close + bar.High + bar.Low) / 4,
                                Timestamp = bar.Date.ConvertToUnixTime(),
                                Time = bar.Date,
                                XSerial= serialNumber - 1
                            };
                            //修改最后一根 使用相同时间的最后一根
                            result[result.Count- 1] = arg;
                            continue;
                        }


                        result.Add(new CandlePoint()
                        {
                            Open = response.Bars[i].Open,
                            Close = response.Bars[i].Close,
                            High = response.Bars[i].High,
                            Low = response.Bars[i].Low,
                            ChangeValue = response.Bars[i].Close-preClose,
                            ChangeRatio = (response.Bars[i].Close  - preClose) / preClose * 100,
                            Average = (response.Bars[i].Open + response.Bars[i].Close + response.Bars[i].High + response.Bars[i].Low) / 4,
                            Timestamp = response.Bars[i].Date.ConvertToUnixTime(),
                            Time = response.Bars[i].Date,
                            XSerial= serialNumber
                        });
                        serialNumber++;

                    }


                }

                
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }

            return result;

        
           
        }


    }
}
