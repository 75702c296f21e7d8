/*
 * Computes DIF, the gap between two moving averages of close, and AMA, the moving average of DIF.
 */
namespace Torvavan.Common.Indicators
{
    /// <summary>
    /// 平均差: DIF = MA(C,N1) - MA(C,N2), AMA = MA(DIF,M). Default N1 10, N2 50, M 10.
    /// </summary>
    public class DMAIndicator : IndicatorBase
    {
        public override string ID { get { return IndicatorName.DMA.ToString(); } }

        public override double[][] Compute(IndicatorDatas data, double[] args)
        {
            args = args ?? new double[] { 10, 50, 10 };
            double[] c = data.Close;
            // Zip trims both averages to the shorter one, so DIF starts only once the longer
            // window is full (N2, 50 by default).
            double[] dif = Zip(BasicFunction.AVG((int)args[0], c, 0, c.Length), BasicFunction.AVG((int)args[1], c, 0, c.Length), (a, b) => a - b);
            return Align(c.Length, dif, BasicFunction.AVG((int)args[2], dif, 0, dif.Length));
        }
    }
}
