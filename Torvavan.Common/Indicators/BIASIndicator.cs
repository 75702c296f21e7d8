using System.Linq;

namespace Torvavan.Common.Indicators
{
    /// <summary>
    /// 乖离率: BIAS = (C - MA(C,N))/MA(C,N)*100, one line per N. Default N 6, 12, 24.
    /// </summary>
    public class BIASIndicator : IndicatorBase
    {
        public override string ID { get { return IndicatorName.BIAS.ToString(); } }

        public override double[][] Compute(IndicatorDatas data, double[] args)
        {
            args = args ?? new double[] { 6, 12, 24 };
            return Align(data.Close.Length, args.Select(n => Zip(data.Close, BasicFunction.AVG((int)n, data.Close, 0, data.Close.Length), (c, m) => (c - m) / m * 100)).ToArray());
        }
    }
}
