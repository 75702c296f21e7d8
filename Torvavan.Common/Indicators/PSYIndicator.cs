/*
 * Computes the psychological line and its moving average from close.
 */
using System.Linq;

namespace Torvavan.Common.Indicators
{
    /// <summary>
    /// 心理线: PSY = COUNT(C > REF(C,1),N)/N*100, PSYMA = MA(PSY,M). Default N 12, M 6.
    /// </summary>
    public class PSYIndicator : IndicatorBase
    {
        public override string ID { get { return IndicatorName.PSY.ToString(); } }

        public override double[][] Compute(IndicatorDatas data, double[] args)
        {
            args = args ?? new double[] { 12, 6 };
            int n = (int)args[0];
            // up is 1 where a close exceeds the one before it and 0 otherwise, so equal closes
            // count as 0.
            double[] up = Zip(data.Close, Ref(data.Close, 1), (c, p) => c > p ? 1 : 0);
            // Dividing by n gives a percentage; for example, 7 up candles in 12 give about 58.3.
            double[] psy = BasicFunction.SUM(n, up, 0, up.Length).Select(s => s / n * 100).ToArray();
            return Align(data.Close.Length, psy, BasicFunction.AVG((int)args[1], psy, 0, psy.Length));
        }
    }
}
