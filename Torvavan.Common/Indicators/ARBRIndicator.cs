/*
 * Computes the AR and BR lines from each candle's high, open and low and from the previous close.
 */
using System;
using System.Linq;

namespace Torvavan.Common.Indicators
{
    /// <summary>
    /// 人气意愿指标: AR = SUM(H-O,N)/SUM(O-L,N)*100,
    /// BR = SUM(MAX(0,H-REF(C,1)),N)/SUM(MAX(0,REF(C,1)-L),N)*100. Default N 26.
    /// </summary>
    public class ARBRIndicator : IndicatorBase
    {
        public override string ID { get { return IndicatorName.ARBR.ToString(); } }

        public override double[][] Compute(IndicatorDatas data, double[] args)
        {
            // A null args uses the default; otherwise the array must hold at least N, which is
            // truncated to int.
            args = args ?? new double[] { 26 };
            int n = (int)args[0];
            double[] ho = Zip(data.High, data.Open, (h, o) => h - o);
            double[] ol = Zip(data.Open, data.Low, (o, l) => o - l);
            // Ref drops the last close and Zip pairs the arrays by their ends, so high i meets
            // close i-1 and the first candle drops out.
            double[] hc = Zip(data.High, Ref(data.Close, 1), (h, c) => Math.Max(0, h - c));
            double[] cl = Zip(Ref(data.Close, 1), data.Low, (c, l) => Math.Max(0, c - l));
            // A window whose divisor sum is zero gives an infinite or NaN value, and ComputeInd
            // leaves that point out.
            double[] ar = Zip(BasicFunction.SUM(n, ho, 0, ho.Length), BasicFunction.SUM(n, ol, 0, ol.Length), (a, b) => a / b * 100);
            double[] br = Zip(BasicFunction.SUM(n, hc, 0, hc.Length), BasicFunction.SUM(n, cl, 0, cl.Length), (a, b) => a / b * 100);
            return Align(data.Close.Length, ar, br);
        }
    }
}
