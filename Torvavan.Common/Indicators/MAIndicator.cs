using System.Linq;

namespace Torvavan.Common.Indicators
{
    /// <summary>
    /// MA均线: MA(C,N), one line per N. Default N 5, 10, 20, 40, 60, the periods CandleChart
    /// labels its MA lines with.
    /// </summary>
    public class MAIndicator : IndicatorBase
    {
        public override string ID { get { return IndicatorName.MA.ToString(); } }

        public override double[][] Compute(IndicatorDatas data, double[] args)
        {
            args = args ?? new double[] { 5, 10, 20, 40, 60 };
            return Align(data.Close.Length, args.Select(n => BasicFunction.AVG((int)n, data.Close, 0, data.Close.Length)).ToArray());
        }
    }
}
