/*
 * DataType tags cached data and also carries a Reset value; ChangedType labels how a keyed entry
 * changed.
 */
namespace Torvavan.Service
{
    public enum ChangedType
    {
        New = 0,
        Add = 1,
        Update = 2,
        Remove = 3,
    }

    public enum DataType
    {
        Candle = 0,
        Instant = 1,
        LastInstant = 2,
        MinuteTrend = 3,
        MultiMinuteTrend = 4,
        Reset = 5,
        TradeTime = 6,
        TradeCycle = 7,
    }
}
