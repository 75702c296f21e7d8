/*
 * Computes the Bollinger middle, upper and lower bands from close.
 */
namespace Torvavan.Common.Indicators
{
    /// <summary>
    /// 布林均线: BOLL = MA(C,N), UPPER = BOLL + P*STD(C,N), LOWER = BOLL - P*STD(C,N). Default N 20,
    /// P 2.
    /// </summary>
    public class BOLLIndicator : IndicatorBase
    {
        public override string ID { get { return IndicatorName.BOLL.ToString(); } }

        public override double[][] Compute(IndicatorDatas data, double[] args)
        {
            args = args ?? new double[] { 20, 2 };
            int n = (int)args[0];
            double[] boll = BasicFunction.AVG(n, data.Close, 0, data.Close.Length);
            double[] std = BasicFunction.STD(n, data.Close, 0, data.Close.Length);
            // args[1] is read as a double inside the lambdas, so the band width P may be
            // fractional, unlike N, which is truncated. The lines come back as middle, upper,
            // lower.
            return Align(data.Close.Length, boll, Zip(boll, std, (m, s) => m + args[1] * s), Zip(boll, std, (m, s) => m - args[1] * s));
        }
    }
}
