/*
 * Computes TRIX, the percentage change of the triple-smoothed close, and its moving average.
 */
namespace Torvavan.Common.Indicators
{
    /// <summary>
    /// 三重指数平均线: MTR = EMA(EMA(EMA(C,N),N),N), TRIX = (MTR-REF(MTR,1))/REF(MTR,1)*100,
    /// MATRIX = MA(TRIX,M). Default N 12, M 9.
    /// </summary>
    public class TRIXIndicator : IndicatorBase
    {
        public override string ID { get { return IndicatorName.TRIX.ToString(); } }

        public override double[][] Compute(IndicatorDatas data, double[] args)
        {
            args = args ?? new double[] { 12, 9 };
            int n = (int)args[0];
            double[] mtr = BasicFunction.EMA(n, BasicFunction.EMA(n, BasicFunction.EMA(n, data.Close)));
            // Each value compares MTR with the one before it; for example, 100 then 101 gives 1. A
            // zero previous MTR gives an infinite value, which ComputeInd drops.
            double[] trix = Zip(mtr, Ref(mtr, 1), (t, p) => (t - p) / p * 100);
            return Align(data.Close.Length, trix, BasicFunction.AVG((int)args[1], trix, 0, trix.Length));
        }
    }
}
