/*
 * Describes one chart indicator: its name, an ordered list of line kinds to draw, numeric
 * arguments, colours, and a display caption looked up from the name. Line kinds are built either
 * by Init or by the two-argument constructor, and both use the same rule: MACD gets two polylines
 * and a vertical line, VOL gets a bar chart followed by polylines, and any other name gets count
 * polylines. The one-argument constructor leaves Lines null until Init is called.
 */
using System.Collections.Generic;

namespace Torvavan.Models {
    public class IndicatorModel
    {
        public string Name { get; set; }
        public List<LineType> Lines { get; set; }
        public double[] Args { get; set; }
        public string[] Color { get; set; }
        /// <summary>
        /// Worked out again on every read from Name, so changing Name changes the caption; an
        /// unknown or null name falls to the default case and gives an empty string.
        /// </summary>
        public string Caption
        {
            get
            {
                return GetCaption(Name);
            }
        }
        private string GetCaption(string name)
        {
            switch (name)
            {
                case "VOL":
                    return "成交量";
                case "MACD":
                    return "平滑异同平均线";
                case "KDJ":
                    return "经典随机指标";
                case "KD":
                    return "随机指标";
                case "RSI":
                    return "相对强弱指标";
                case "BIAS":
                    return "乖离率";
                case "ARBR":
                    return "人气意愿指标";
                case "CCI":
                    return "顺势指标";
                case "DMI":
                    return "趋势指标";
                case "CR":
                    return "带状能量线";
                case "PSY":
                    return "心理线";
                case "DMA":
                    return "平均差";
                case "TRIX":
                    return "三重指数平均线";
                default:
                    return "";
            }
        }
        public IndicatorModel(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// Replaces any existing Lines list instead of adding to it, so calling it again with a new
        /// count is allowed.
        /// </summary>
        public void Init(int count)
        {
            Lines = new List<LineType>();
            // MACD ignores count and always ends with exactly three entries.
            if (Name == "MACD")
            {
                Lines.Add(LineType.PolyLine);
                Lines.Add(LineType.PolyLine);
                Lines.Add(LineType.VerTicalLine);
            }
            else if (Name == "VOL")
            {
                Lines.Add(LineType.BarChart);
                // count includes the bar, so count 3 gives BarChart, PolyLine, PolyLine; a count
                // of 1 or less still leaves the single BarChart.
                for (int i = 0; i < count - 1; i++)
                {
                    Lines.Add(LineType.PolyLine);
                }
            }
            else
            {
                // A count of zero or less leaves Lines empty.
                for (int i = 0; i < count; i++)
                {
                    Lines.Add(LineType.PolyLine);
                }
            }
        }

        /// <summary>
        /// Builds Lines by the same rule as Init, but sets Name only after the list is built.
        /// </summary>
        public IndicatorModel(string name, int count)
        {
            Lines = new List<LineType>();
            if (name == "MACD")
            {
                Lines.Add(LineType.PolyLine);
                Lines.Add(LineType.PolyLine);
                Lines.Add(LineType.VerTicalLine);
            }
            else if (name == "VOL")
            {
                Lines.Add(LineType.BarChart);
                for (int i = 0; i < count - 1; i++)
                {
                    Lines.Add(LineType.PolyLine);
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    Lines.Add(LineType.PolyLine);
                }
            }
            Name = name;
        }

    }
}
