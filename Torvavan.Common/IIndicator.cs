/*
 * Contract for one indicator. Compute takes the candle series as parallel arrays, where index i of
 * each is candle i, plus optional parameters, and returns one array per drawn line.
 */
namespace Torvavan.Common
{
    /// <summary>
    /// 指标接口
    /// </summary>
    public interface IIndicator
    {
        string ID { get; }

        double[][] Compute(IndicatorDatas data, double[] args);
    }

    /// <summary>
    /// 指标计算数据（K线序列）
    /// </summary>
    public class IndicatorDatas
    {
        public double[] Open { get; set; }
        public double[] High { get; set; }
        public double[] Low { get; set; }
        public double[] Close { get; set; }
        public double[] Volume { get; set; }
    }
}
