using System.Linq;

namespace Torvavan.Common.Indicators
{
    /// <summary>
    /// 经典随机指标: K and D as KD, J = 3K - 2D. Default N 9, M1 3, M2 3.
    /// </summary>
    public class KDJIndicator : KDIndicator
    {
        public override string ID { get { return IndicatorName.KDJ.ToString(); } }

        public override double[][] Compute(IndicatorDatas data, double[] args)
        {
            double[][] kd = base.Compute(data, args);
            return new[] { kd[0], kd[1], kd[0].Select((k, i) => 3 * k - 2 * kd[1][i]).ToArray() };
        }
    }
}
