/*
 * Computes the stochastic K and D lines. KDJIndicator calls this Compute and adds J.
 */
namespace Torvavan.Common.Indicators
{
    /// <summary>
    /// 随机指标: RSV = (C-LLV(L,N))/(HHV(H,N)-LLV(L,N))*100, K = SMA(RSV,M1,1), D = SMA(K,M2,1).
    /// Default N 9, M1 3, M2 3.
    /// </summary>
    public class KDIndicator : IndicatorBase
    {
        public override string ID { get { return IndicatorName.KD.ToString(); } }

        public override double[][] Compute(IndicatorDatas data, double[] args)
        {
            args = args ?? new double[] { 9, 3, 3 };
            int n = (int)args[0];
            double[] llv = BasicFunction.MIN(n, data.Low, 0, data.Low.Length);
            double[] hhv = BasicFunction.MAX(n, data.High, 0, data.High.Length);
            // RSV places the close within the N-candle low-high range as a percentage; for
            // example, low 10, high 20 and close 15 give 50. A flat range divides by zero, and
            // ComputeInd drops that point.
            double[] rsv = Zip(Zip(data.Close, llv, (c, l) => c - l), Zip(hhv, llv, (h, l) => h - l), (a, b) => a / b * 100);
            // M1 and M2 are the SMA periods for K and D respectively.
            double[] k = BasicFunction.SMA((int)args[1], rsv);
            return Align(data.Close.Length, k, BasicFunction.SMA((int)args[2], k));
        }
    }
}
