/*
 * Computes the CR energy line and its shifted moving averages from high and low.
 */
using System;
using System.Linq;

namespace Torvavan.Common.Indicators
{
    /// <summary>
    /// 带状能量线: MID = REF(H+L,1)/2, CR = SUM(MAX(0,H-MID),N)/SUM(MAX(0,MID-L),N)*100, and
    /// MAi = REF(MA(CR,Mi), Mi/2.5+1). Default N 26, M 10, 20, 40, 62.
    /// </summary>
    public class CRIndicator : IndicatorBase
    {
        public override string ID { get { return IndicatorName.CR.ToString(); } }

        public override double[][] Compute(IndicatorDatas data, double[] args)
        {
            args = args ?? new double[] { 26, 10, 20, 40, 62 };
            int n = (int)args[0];
            // mid is the previous candle's (H+L)/2. Ref drops the last value and Zip aligns by the
            // ends, so high i meets the mid of candle i-1.
            double[] mid = Ref(data.High.Select((h, i) => (h + data.Low[i]) / 2).ToArray(), 1);
            double[] up = Zip(data.High, mid, (h, m) => Math.Max(0, h - m));
            double[] down = Zip(mid, data.Low, (m, l) => Math.Max(0, m - l));
            double[] cr = Zip(BasicFunction.SUM(n, up, 0, up.Length), BasicFunction.SUM(n, down, 0, down.Length), (a, b) => a / b * 100);
            // Every arg after the first adds one line, the MA of CR over Mi shifted by
            // (int)(Mi/2.5+1) candles; for example, M 10 shifts by 5 and 62 by 25. The CR line
            // comes first.
            return Align(data.Close.Length, new[] { cr }.Concat(args.Skip(1).Select(m => Ref(BasicFunction.AVG((int)m, cr, 0, cr.Length), (int)(m / 2.5 + 1)))).ToArray());
        }
    }
}
