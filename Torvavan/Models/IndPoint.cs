/*
 * Indicator data for charts: points of price, time and an extra value, an observable line of those
 * points, and a title entry that pairs a WPF brush with the indicator's name and current value for
 * display.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Collections.ObjectModel;

namespace Torvavan.Models
{
    public class IndPoint
    {
        /// <summary>
        /// 价格
        /// </summary>
        public double Price { get; set; }

        /// <summary>
        /// 显示的时间
        /// </summary>
        public int TimeStamp { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// 附加属性
        /// </summary>
        public double Tag { get; set; }
    }

    public class IndLine : ObservableCollection<IndPoint>
    {
        /// <summary>
        /// Adds one point at a time, so each point raises its own change notification. The class
        /// has only the default constructor.
        /// </summary>
        public void Add(IEnumerable<IndPoint> list)
        {
            foreach (var c in list)
                Add(c);
        }
    }

    public class IndTitleModel
    {
        public Brush ForeColor { get; set; }

        public string IndName { get; set; }

        public double IndValue { get; set; }
    }
}
