/*
 * Summary figures for a chosen range of bars. Most values are stored exactly as set. The range
 * change, the range ratio and the latest-price ratio are computed on each read from the start,
 * end, close and new prices. A zero base price makes each of these read 0 instead of dividing by
 * zero.
 */
using System;

namespace Torvavan.Models
{
    public class CountingModel
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }

        /// <summary>
        /// 线数
        /// </summary>
        public double LineNumber { get; set; }

        /// <summary>
        /// 开始价
        /// </summary>
        public double StartPrice { get; set; }

        /// <summary>
        /// 收盘价
        /// </summary>
        public double EndPrice { get; set; }

        /// <summary>
        /// 最高价
        /// </summary>
        public double HighPrice { get; set; }

        /// <summary>
        /// 最低价
        /// </summary>
        public double LowPrice { get; set; }

        /// <summary>
        /// 总量
        /// </summary>
        public double AllVolume { get; set; }

        /// <summary>
        /// 平均价
        /// </summary>
        public double AreaAverage { get; set; }

        /// <summary>
        /// 区间涨跌额
        /// </summary>
        public double AreaChangeValue
        {
            get
            {
                // A zero StartPrice gives 0 even when EndPrice differs, for example start 0 and
                // end 5 gives 0, which matches the ratio below.
                if (StartPrice != 0d)
                    return EndPrice - StartPrice;
                return 0d;
            }
        }

        /// <summary>
        /// 区间涨跌幅
        /// </summary>
        public double AreaChangeRatio
        {
            get
            {
                // Percentage, not a fraction: start 10 and end 11 gives 1 / 10 * 100 = 10.
                if (StartPrice != 0d)
                    return (EndPrice - StartPrice) / StartPrice * 100d;
                return 0d;
            }

        }

        /// <summary>
        /// 区间振幅
        /// </summary>
        public double AreaAmplitude { get; set; }

       //笔的信息
        public double ClosePrice { get; set; }
        public double NewPrice { get; set; }
        public double NewChangedRatio
        {
            get
            {
                if (ClosePrice != 0)
                {
                    // Example: close 20 and new 19 gives -1 / 20 * 100 = -5.
                    return (NewPrice - ClosePrice) / ClosePrice * 100d;
                }
                else
                {
                    return 0;
                }
            }
        }

        //阴阳线个数
        public double YinLine { get; set; }
        public double YangLine { get; set; }
        public double PingLine { get; set; }
        public double OpenPrice { get; set; }
    }
}
