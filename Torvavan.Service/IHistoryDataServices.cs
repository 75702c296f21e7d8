/*
 * Contract for history queries on a stock: candle lines and minute data sized by cycle value, data
 * length and Periodicity, plus yesterday's close and today's open as decimals.
 */
using Torvavan.Models;
using Torvavan.Service.HistoryDataServiceRef;

namespace Torvavan.Service
{
    public interface IHistoryDataServices
    {
        /// <summary>
        /// 查询k线数据
        /// </summary>
        CandleLine RequestHistory(string stockName, int cycleValue, int datasLength, Periodicity cycleType);
        /// <summary>
        /// 查询昨日收盘价
        /// </summary>
        decimal GetLastClosePrice(string stockName);
        /// <summary>
        /// 查询今日开盘价
        /// </summary>
        decimal GetTodayOpenPrice(string stockName);
        /// <summary>
        /// 查询分时
        /// </summary>
        CandleLine RequestMinuteData(string stockName, int cycleValue, int dataslength, Periodicity cycleType);
    }
}
