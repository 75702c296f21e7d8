/*
 * Computes MACD's DIF, DEA and histogram lines from close.
 */
namespace Torvavan.Common.Indicators
{
    /// <summary>
    /// 平滑异同平均线: DIF = EMA(C,SHORT) - EMA(C,LONG), DEA = EMA(DIF,MID), MACD = 2*(DIF-DEA).
    /// Default args 12, 26, 9.
    /// </summary>
    public class MACDIndicator : IndicatorBase
    {
        public override string ID { get { return IndicatorName.MACD.ToString(); } }

        public override double[][] Compute(IndicatorDatas data, double[] args)
        {
            args = args ?? new double[] { 12, 26, 9 };
            double[] dif = Zip(BasicFunction.EMA((int)args[0], data.Close), BasicFunction.EMA((int)args[1], data.Close), (s, l) => s - l);
            double[] dea = BasicFunction.EMA((int)args[2], dif);
            // The third line doubles DIF minus DEA; for example, DIF 0.5 and DEA 0.3 give 0.4. The
            // lines come back as DIF, DEA, MACD.
            return Align(data.Close.Length, dif, dea, Zip(dif, dea, (d, e) => 2 * (d - e)));
        }
    }
}
