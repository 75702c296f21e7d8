using System;
using System.Linq;

namespace Torvavan.Common.Indicators
{
    /// <summary>
    /// 指标基类
    /// Lines are worked out end-aligned, as BasicFunction's window functions return them (the last
    /// value belongs to the last candle), and Align pads each to the candle count with leading
    /// NaN, so value i of every returned line belongs to candle i. A series too short for a window
    /// gives a line of NaN only.
    /// </summary>
    public abstract class IndicatorBase : IIndicator
    {
        public abstract string ID { get; }

        public abstract double[][] Compute(IndicatorDatas data, double[] args);

        /// <summary>
        /// 补齐长度
        /// </summary>
        protected static double[][] Align(int length, params double[][] lines)
        {
            return lines.Select(n => Enumerable.Repeat(double.NaN, length - n.Length).Concat(n).ToArray()).ToArray();
        }

        /// <summary>
        /// Combines two end-aligned lines over the candles both cover.
        /// </summary>
        protected static double[] Zip(double[] a, double[] b, Func<double, double, double> f)
        {
            int count = Math.Min(a.Length, b.Length);
            return a.Skip(a.Length - count).Zip(b.Skip(b.Length - count), f).ToArray();
        }

        /// <summary>
        /// REF(X, n): the value n candles earlier, end-aligned; the last n values are dropped.
        /// </summary>
        protected static double[] Ref(double[] a, int n)
        {
            return a.Take(a.Length - n).ToArray();
        }
    }
}
