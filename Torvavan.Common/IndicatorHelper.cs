using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Torvavan.Models;

namespace Torvavan.Common
{
    /// <summary>
    /// 指标计算帮助类
    /// </summary>
    public static class IndicatorHelper
    {
        static IndicatorContexts contexts = new IndicatorContexts();

        /// <summary>
        /// 计算指标
        /// Gives one CandleLine per indicator line, in the order GetIndLineName names them. Each point
        /// copies its candle (XSerial, Time, Open, Close, Volume, ...) with the line's value in Price,
        /// which PolyLine and VerTicalLine plot and the charts scale by; VOL's bar line also draws its
        /// candle's Volume, coloured by Open against Close. Candles before a line's window is full get
        /// no point. An unknown name, or any failure, gives an empty collection.
        /// </summary>
        /// <param name="ind"></param>
        /// <param name="source"></param>
        /// <param name="closeOnly">true for the one-day minute trend, which is drawn from Close alone: its
        /// indicators then read Close for Open, High and Low as well</param>
        /// <returns></returns>
        public static ObservableCollection<CandleLine> ComputeInd(IndicatorModel ind, CandleLine source, bool closeOnly)
        {
            ObservableCollection<CandleLine> result = new ObservableCollection<CandleLine>();
            try
            {
                CandlePoint[] points = source.ToArray();
                double[] close = points.Select(n => n.Close).ToArray();
                IndicatorDatas data = new IndicatorDatas
                {
                    Open = closeOnly ? close : points.Select(n => n.Open).ToArray(),
                    High = closeOnly ? close : points.Select(n => n.High).ToArray(),
                    Low = closeOnly ? close : points.Select(n => n.Low).ToArray(),
                    Close = close,
                    Volume = points.Select(n => n.Volume).ToArray()
                };
                foreach (double[] values in contexts.Compute(ind.Name, data, ind.Args))
                {
                    CandleLine line = new CandleLine();
                    for (int i = 0; i < values.Length; i++)
                    {
                        // NaN (window not full) and infinite values (a zero divisor) are left out,
                        // since the charts take Max and Min of Price over every point.
                        if (double.IsNaN(values[i]) || double.IsInfinity(values[i])) continue;
                        CandlePoint p = points[i];
                        line.Add(new CandlePoint { Open = p.Open, Close = p.Close, High = p.High, Low = p.Low, Average = p.Average, Volume = p.Volume, Timestamp = p.Timestamp, Time = p.Time, XSerial = p.XSerial, Price = values[i] });
                    }
                    result.Add(line);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return result;
        }
    }
}
