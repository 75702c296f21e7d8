/*
 * Computes the volume line and its moving averages.
 */
using System.Linq;

namespace Torvavan.Common.Indicators
{
    /// <summary>
    /// 成交量: VOL itself, then MAVOLi = MA(VOL,Ni). Default N 5, 10, 20.
    /// </summary>
    public class VOLIndicator : IndicatorBase
    {
        public override string ID { get { return IndicatorName.VOL.ToString(); } }

        public override double[][] Compute(IndicatorDatas data, double[] args)
        {
            args = args ?? new double[] { 5, 10, 20 };
            double[] v = data.Volume;
            // The raw volume array is the first line, followed by one average per arg, so a
            // default call returns four lines.
            return Align(v.Length, new[] { v }.Concat(args.Select(n => BasicFunction.AVG((int)n, v, 0, v.Length))).ToArray());
        }
    }
}
