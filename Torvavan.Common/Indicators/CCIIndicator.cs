/*
 * Computes the commodity channel index from the typical price of each candle.
 */
using System.Linq;

namespace Torvavan.Common.Indicators
{
    /// <summary>
    /// 顺势指标: TYP = (H+L+C)/3, CCI = (TYP - MA(TYP,N))/(0.015*AVEDEV(TYP,N)). Default N 14.
    /// </summary>
    public class CCIIndicator : IndicatorBase
    {
        public override string ID { get { return IndicatorName.CCI.ToString(); } }

        public override double[][] Compute(IndicatorDatas data, double[] args)
        {
            args = args ?? new double[] { 14 };
            int n = (int)args[0];
            // The typical price reads High and Low at each close index, so both arrays must be at
            // least as long as Close.
            double[] typ = data.Close.Select((c, i) => (data.High[i] + data.Low[i] + c) / 3).ToArray();
            double[] dev = Zip(typ, BasicFunction.AVG(n, typ, 0, typ.Length), (t, m) => t - m);
            // When the AAD value is zero, the quotient is infinite or NaN, and ComputeInd drops
            // that point.
            return Align(typ.Length, Zip(dev, BasicFunction.AAD(n, typ, 0, typ.Length), (d, a) => d / (0.015 * a)));
        }
    }
}
