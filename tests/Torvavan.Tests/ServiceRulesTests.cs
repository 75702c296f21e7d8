/*
 * Checks the rules CycleHelper, the DataCenter caches and HistoryDataServices follow, without
 * calling a server. It covers option codes turned into minutes and periodicities and trade-time
 * windows built from App.config's tradeTime entries. It also covers how an Instant tick set on a
 * DataCenter flows into the candle and trend caches and raises DataChanged. Each case builds its
 * own DataCenter through TestSupport, so cache contents never carry between cases. "TESTSYM" has
 * no config entry, so the caches hold only what the case seeds.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Torvavan.Common;
using Torvavan.Models;
using Torvavan.Service;
using Torvavan.Service.HistoryDataServiceRef;
using Xunit;

namespace Torvavan.Tests
{
    /// <summary>
    /// Rules the caches and the history service rest on; no server is called (App.config: stockCode,
    /// tradeTime, optionType; "TESTSYM" is in neither list).
    /// </summary>
    public class ServiceRulesTests
    {
        /// <summary>
        /// Runs once before this class first touches a service client.
        /// </summary>
        static ServiceRulesTests() { TestSupport.BuildFirstClient(); }

        private static SocketResult Tick(DateTime time, double price)
        {
            // Every tick uses the unconfigured symbol with volume 1; only time and price vary.
            return new SocketResult { SymbolName = "TESTSYM", CurrentPrice = price, CurrentTime = time, Volume = 1 };
        }

        [Fact]
        public void CycleHelper_TranslatesOptionsToMinutesPeriodicityAndConfig()
        {
            // A numeric code passes through as minutes, while "4H" yields 1 with Hourly as its
            // periodicity.
            Assert.Equal(240, CycleHelper.CycleValueTranslate("240"));
            Assert.Equal(1, CycleHelper.CycleValueTranslate("4H"));
            Assert.Equal(Periodicity.Hourly, CycleHelper.CycleTypeTranslate("4H"));
            Assert.Equal(Periodicity.Daily, CycleHelper.CycleTypeTranslate("1D"));
            Assert.Equal(Periodicity.Minutely, CycleHelper.CycleTypeTranslate("15"));
            // Looks up the config pair keyed "3" and returns its value.
            Assert.Equal("180S", CycleHelper.GetoptionTypeByConfig("3"));
        }

        [Fact]
        public void TradeTimeCache_SameDayWindowIsTodayAndOpenOnWeekdays()
        {
            var today = DateTime.Today;
            // USOIL has a same-day window, so both ends fall on today, and querying is allowed
            // only on weekdays.
            var tt = TestSupport.NewDataCenter().GetData<TradeTime>(DataType.TradeTime, "USOIL");   // 09:30:00_16:00:00
            Assert.Equal(today.AddHours(9.5), tt.StartTime);
            Assert.Equal(today.AddHours(16), tt.EndTime);
            Assert.Equal(today.DayOfWeek != DayOfWeek.Saturday && today.DayOfWeek != DayOfWeek.Sunday, tt.IsAllowToQuery);
        }

        [Fact]
        public void HistoryGetTradeTime_OvernightWindowFollowsTheWeekday()
        {
            // GetTradeTime is private, so it is reached by reflection.
            var get = typeof(HistoryDataServices).GetMethod("GetTradeTime", BindingFlags.NonPublic | BindingFlags.Instance);
            var service = new HistoryDataServices();
            var tt = (TradeTime)get.Invoke(service, new object[] { "XAUUSD" });   // 09:30:00_02:00:00
            var today = DateTime.Today;
            var dow = today.DayOfWeek;
            // The XAUUSD window ends before it starts, so the expected ends depend on the weekday.
            // Start is 09:30 on Monday and Sunday and midnight otherwise. End is 02:00 on weekend
            // days and otherwise the last second of today.
            Assert.Equal(dow == DayOfWeek.Monday || dow == DayOfWeek.Sunday ? today.AddHours(9.5) : today, tt.StartTime);
            Assert.Equal(dow == DayOfWeek.Saturday || dow == DayOfWeek.Sunday ? today.AddHours(2) : today.AddDays(1).AddSeconds(-1), tt.EndTime);
            Assert.Equal(dow != DayOfWeek.Sunday, tt.IsAllowToQuery);
            // A symbol with no tradeTime entry gives null.
            Assert.Null(get.Invoke(service, new object[] { "TESTSYM" }));
        }

        [Fact]
        public void CacheContent_SendsInstantToEveryCacheAndResetClearsThem()
        {
            var dc = TestSupport.NewDataCenter();
            var events = new List<DataChangedEventArgs>();
            dc.DataChanged += (s, e) => events.Add(e);
            dc.SetData(DataType.MinuteTrend, "TESTSYM", new CandleLine());
            dc.SetData(DataType.Instant, "TESTSYM", Tick(DateTime.Now, 10));
            // Exactly one DataChanged arrives: the tick reaching the empty MinuteTrend line,
            // marked New.
            var e0 = Assert.Single(events);
            Assert.Equal(DataType.MinuteTrend, e0.DataType);
            Assert.Equal(ChangedType.New, e0.ChangedType);

            var stored = new TradeTime { StockCode = "TESTSYM" };
            dc.SetData(DataType.TradeTime, "TESTSYM", stored);
            // A stored TradeTime comes back as the same instance. After Reset the next GetData
            // builds a fresh one with no StockCode.
            Assert.Same(stored, dc.GetData<TradeTime>(DataType.TradeTime, "TESTSYM"));
            dc.Reset();
            var rebuilt = dc.GetData<TradeTime>(DataType.TradeTime, "TESTSYM");
            Assert.NotSame(stored, rebuilt);
            Assert.Null(rebuilt.StockCode);
        }

        [Fact]
        public void CandleDataCache_TickUpdatesLastBarInItsPeriodAndAppendsInTheNext()
        {
            var dc = TestSupport.NewDataCenter();
            var t0 = new DateTime(2026, 12, 14, 10, 0, 0);
            // Candle keys take the form symbol_periodS; the line starts with one flat bar at 100.
            dc.SetData(DataType.Candle, "TESTSYM_60S", new CandleLine { new CandlePoint { Open = 100, High = 100, Low = 100, Close = 100, Time = t0 } });

            // Thirty seconds in, the tick stays within the 60-second bar, so Close and High move
            // to 101 and no bar is added.
            dc.SetData(DataType.Instant, "TESTSYM", Tick(t0.AddSeconds(30), 101));
            var line = dc.GetData<CandleLine>(DataType.Candle, "TESTSYM_60S");
            Assert.Single(line);
            Assert.Equal(101, line[0].Close);
            Assert.Equal(101, line[0].High);

            // At 90 seconds the tick belongs to the next minute, so a second bar opens at 99 with
            // XSerial 1.
            dc.SetData(DataType.Instant, "TESTSYM", Tick(t0.AddSeconds(90), 99));
            line = dc.GetData<CandleLine>(DataType.Candle, "TESTSYM_60S");
            Assert.Equal(2, line.Count);
            Assert.Equal(99, line[1].Open);
            Assert.Equal(1, line[1].XSerial);

            // A five-minute bar takes the ticks of its five minutes, then the next bar starts.
            dc.SetData(DataType.Candle, "TESTSYM_300S", new CandleLine { new CandlePoint { Open = 100, High = 100, Low = 100, Close = 100, Time = t0 } });
            dc.SetData(DataType.Candle, "TESTSYM_15M", new CandleLine());
            var events = new List<DataChangedEventArgs>();
            dc.DataChanged += (s, e) => events.Add(e);
            // The tick at four minutes updates the five-minute bar's close to 102, and the one at
            // six minutes starts its second bar.
            dc.SetData(DataType.Instant, "TESTSYM", Tick(t0.AddMinutes(4), 102));
            dc.SetData(DataType.Instant, "TESTSYM", Tick(t0.AddMinutes(6), 103));
            line = dc.GetData<CandleLine>(DataType.Candle, "TESTSYM_300S");
            Assert.Equal(2, line.Count);
            Assert.Equal(102, line[0].Close);
            // The first tick on an empty line is announced with the new one-point line.
            var first = Assert.Single(events, e => e.StockCode == "TESTSYM_15M" && e.ChangedType == ChangedType.New);
            Assert.Single((CandleLine)first.Data);
        }

        [Fact]
        public void TrendCaches_ATickOnAOnePointLineAddsAPointAndTheEventCarriesTheNewLine()
        {
            var dc = TestSupport.NewDataCenter();
            var t0 = new DateTime(2026, 12, 14, 10, 0, 0);
            dc.SetData(DataType.MinuteTrend, "TESTSYM", new CandleLine { new CandlePoint { Open = 100, High = 100, Low = 100, Close = 100, Average = 100, Time = t0 } });
            dc.SetData(DataType.MultiMinuteTrend, "TESTSYM_2", new CandleLine { new CandlePoint { Open = 100, High = 100, Low = 100, Close = 100, Average = 100, Time = t0 } });
            var events = new List<DataChangedEventArgs>();
            dc.DataChanged += (s, e) => events.Add(e);
            // A tick 90 seconds after the lone point adds a second point to both trend lines.
            dc.SetData(DataType.Instant, "TESTSYM", Tick(t0.AddSeconds(90), 101));
            foreach (var type in new[] { DataType.MinuteTrend, DataType.MultiMinuteTrend })
            {
                var e = Assert.Single(events, x => x.DataType == type);
                Assert.Equal(2, ((CandleLine)e.Data).Count);
                // The event's Data is the very line the cache now returns, not a copy.
                Assert.Same(e.Data, dc.GetData<CandleLine>(type, e.StockCode));
            }
        }
    }
}
