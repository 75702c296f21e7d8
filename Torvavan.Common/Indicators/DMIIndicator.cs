using System;
using System.Linq;

namespace Torvavan.Common.Indicators
{
    /// <summary>
    /// 趋势指标: TR = SUM(MAX(H-L, |H-REF(C,1)|, |L-REF(C,1)|),N); HD = H-REF(H,1), LD = REF(L,1)-L;
    /// PDI = SUM(HD if HD>0 and HD>LD else 0,N)*100/TR, MDI likewise with LD;
    /// ADX = MA(|MDI-PDI|/(MDI+PDI)*100,M), ADXR = (ADX + REF(ADX,M))/2. Default N 14, M 6.
    /// </summary>
    public class DMIIndicator : IndicatorBase
    {
        public override string ID { get { return IndicatorName.DMI.ToString(); } }

        public override double[][] Compute(IndicatorDatas data, double[] args)
        {
            args = args ?? new double[] { 14, 6 };
            int n = (int)args[0];
            int m = (int)args[1];
            double[] h = data.High, l = data.Low, c = data.Close;
            // Index i of these runs over candle i + 1; candle i is the one before.
            double[] tr = h.Skip(1).Select((x, i) => BasicFunction.MAX(x - l[i + 1], Math.Abs(x - c[i]), Math.Abs(l[i + 1] - c[i]))).ToArray();
            double[] dmp = h.Skip(1).Select((x, i) => x - h[i] > 0 && x - h[i] > l[i] - l[i + 1] ? x - h[i] : 0).ToArray();
            double[] dmm = h.Skip(1).Select((x, i) => l[i] - l[i + 1] > 0 && l[i] - l[i + 1] > x - h[i] ? l[i] - l[i + 1] : 0).ToArray();
            double[] sumTr = BasicFunction.SUM(n, tr, 0, tr.Length);
            double[] pdi = Zip(BasicFunction.SUM(n, dmp, 0, dmp.Length), sumTr, (a, t) => a * 100 / t);
            double[] mdi = Zip(BasicFunction.SUM(n, dmm, 0, dmm.Length), sumTr, (a, t) => a * 100 / t);
            double[] dx = Zip(pdi, mdi, (p, q) => Math.Abs(q - p) / (q + p) * 100);
            double[] adx = BasicFunction.AVG(m, dx, 0, dx.Length);
            return Align(c.Length, pdi, mdi, adx, Zip(adx, Ref(adx, m), (a, b) => (a + b) / 2));
        }
    }
}
