/*
 * Collects small helpers for a WPF client. They cover Unix-second conversions on numbers and
 * DateTime, one-way binding converters that map codes to display labels, and weight-based DataGrid
 * column sizing. Static mappers turn numeric codes into the text codes some converters accept.
 * ConvertOrderStatus produces the same strings TradeStatus switches on, so a numeric order status
 * can become a code and then a label. Most methods catch and log failures and return a fallback
 * value.
 */
using log4net;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Globalization;
using System.IO.IsolatedStorage;
using Microsoft.Win32;
using System.Web;
using System.Windows.Threading;

namespace Torvavan.Common
{
    public static class Extensions
    {
        public static DateTime ConvertIntDateTime(this uint d)
        {
            try
            {
                // new DateTime(1970,1,1) has unspecified kind, which TimeZone.ToLocalTime treats
                // as UTC, so startTime is the local time of the Unix epoch. The offset applied is
                // the one for the epoch, so a moment under another offset, such as daylight time,
                // comes out shifted by the difference. Example: d = 86400 gives one day after that
                // local epoch.
                DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)); // 当地时区
                return startTime.AddSeconds(d);
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }

            // DateTime.MinValue marks failure.
            return DateTime.MinValue;
        }

        public static DateTime ConvertIntDateTime(this int d)
        {
            try
            {
                DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)); // 当地时区
                // Same conversion as the uint overload; a negative d gives a time before the
                // epoch.
                return startTime.AddSeconds(d);
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }

            return DateTime.MinValue;
        }

        public static Int32 ConvertToUnixTime(this DateTime time)
        {
            try
            {
                // Inverse of ConvertIntDateTime, using the same local epoch; the subtraction
                // ignores time's Kind.
                TimeSpan toNow = time - TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
                // The cast drops fractional seconds. A span beyond the Int32 range does not throw
                // in an unchecked context, so the catch never sees it and the result is
                // unspecified.
                return (Int32)toNow.TotalSeconds;
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }

            return 0;
        }
    }

    /// <summary>
    /// 用户类型
    /// </summary>
    [ValueConversion(typeof(string), typeof(int))]
    public class UserTypeLevel : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Convert.ToInt32 maps null to 0 and parses numeric strings, while a non-numeric
                // string throws into the catch. Codes 0–8 each have a label, and anything else
                // gets the same label as 8.
                switch (System.Convert.ToInt32(value))
                {
                    case 0:
                        return "交易所";
                    case 1:
                        return "特别会员";
                    case 2:
                        return "运营中心";
                    case 3:
                        return "综合会员";
                    case 4:
                        return "经纪会员";
                    case 5:
                        return "机构代理";
                    case 6:
                        return "居间商";
                    case 7:
                        return "微代理";
                    case 8:
                        return "客户";
                }
                return "客户";
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }

            return "客户";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way converter: a binding must not write back through it.
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// 标的周期
    /// </summary>
    [ValueConversion(typeof(string), typeof(int))]
    public class SymbolType : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string s = null;
                if (value != null)
                {
                    s = value.ToString();
                }
                // Matching is exact and case-sensitive on the period code. Null and unknown codes
                // get the same label as "60S".
                switch (s)
                {
                    case "-1":
                        return "分时";
                    case "60S":
                        return "1分钟";
                    case "180S":
                        return "3分钟";
                    case "300S":
                        return "5分钟";
                    case "15M":
                        return "15分钟";
                    case "30M":
                        return "30分钟";
                    case "1H":
                        return "60分钟";
                    case "4H":
                        return "4小时";
                    case "1D":
                        return "1天";
                    case "-100":
                        return "全部";
                }
                return "1分钟";
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }

            return "1分钟";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// 交易记录状态
    /// </summary>
    [ValueConversion(typeof(string), typeof(int))]
    public class TradeStatus : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string s = "";
                if (value != null)
                {
                    s = System.Convert.ToString(value);
                }

                // These are the codes ConvertOrderStatus produces. Null becomes "" and, like any
                // unknown code, gets the label of "open".
                switch (s)
                {
                    case "tie":
                        return "平";
                    case "lost":
                        return "亏";
                    case "open":
                        return "未结单";
                    case "won":
                        return "盈";
                }
                return "未结单";
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }

            return "未结单";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    [ValueConversion(typeof(string), typeof(int))]
    public class IDCard : IValueConverter
    {
        /// <summary>
        /// 证件类型
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Null keeps the default 1 and so shows the first type's label. -100 has its own
                // label, and any other number shows the unknown label.
                int s = 1;
                if (value != null)
                {
                    s = System.Convert.ToInt32(value);
                }
                switch (s)
                {
                    case 1:
                        return "身份证";
                    case 2:
                        return "组织机构代码";
                    case 3:
                        return "营业执照代码";
                    case -100:
                        return "全部";
                }
                return "未知";
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }

            return "未知";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// DataGrid列宽根据权重自动分配
    /// </summary>
    public class DataGridHelper
    {
        /// <summary>
        /// Attached weight per column, default 1. Columns with a positive weight share the free
        /// width in proportion to it; zero or negative weights keep the column's current width.
        /// </summary>
        public static readonly DependencyProperty WidthWeightProperty =
            DependencyProperty.RegisterAttached("WidthWeight", typeof(int), typeof(DataGridHelper), new PropertyMetadata(1));


        /// <summary>
        /// A grid narrower than this is laid out as if it were this wide, so weighted columns can
        /// extend past the visible area.
        /// </summary>
        private static int MINWIDTH = 860;

        /// <summary>
        /// Datagrid界面实现自动排列
        /// </summary>
        /// <param name="sender"></param>
        public static void SetColumnsWidth(object sender)
        {
            try
            {
                if (sender == null)
                {
                    return;
                }

                DataGrid grid = null;
                // Only a DataGrid is handled. For any other sender grid stays null, and the next
                // access throws into the catch.
                if (sender is DataGrid)
                {
                    grid = sender as DataGrid;
                }

                double availableWidth = grid.ActualWidth;
                // Before the first layout ActualWidth is 0 and nothing is sized, so this must be
                // called again after the grid has loaded or resized.
                if (availableWidth == 0d || !grid.IsLoaded)
                {
                    return;
                }
                if (availableWidth < MINWIDTH)
                {
                    availableWidth = MINWIDTH;
                }

                var total = 0;
                double staticWidthTotal = 0;
                foreach (var i in grid.Columns)
                {
                    var weightValue = (int)i.GetValue(DataGridHelper.WidthWeightProperty);
                    if (weightValue > 0)
                    {
                        total += weightValue;
                    }
                    else
                    {
                        // Unweighted columns keep their ActualWidth, which is subtracted from the
                        // space to be shared.
                        staticWidthTotal += i.ActualWidth;
                    }
                }
                if (total != 0)
                {
                    // Example: width 1000, no padding, one unweighted 90-wide column and weights 1
                    // and 3 give 1000 − 90 − 10 = 900, so the weighted columns get 225 and 675.
                    double availableForVariables = availableWidth -
                        grid.Padding.Left - grid.Padding.Right - staticWidthTotal -10;
                    // If the fixed columns already fill the grid, the weighted widths are left as
                    // they are.
                    if (availableForVariables > 0d)
                    {
                        foreach (
                            var i in grid.Columns)
                        {
                            var weightValue = (int)i.GetValue(
                                DataGridHelper.WidthWeightProperty);
                            if (weightValue > 0)
                            {
                                var allocated = (availableForVariables * weightValue / total);
                                i.Width = (DataGridLength)allocated;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }
        }
    }

    public class TabelConver
    {
        /// <summary>
        /// 买卖方向
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        public static string ConvertPosition(int position)
        {
            string direction = null;
            try
            {
                // 1 maps to "call" and -1 to "put"; any other value returns null.
                switch (position)
                {
                    case 1:
                        direction = "call";
                        break;
                    case -1:
                        direction = "put";
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }

            return direction;
        }

        /// <summary>
        /// 订单状态转换
        /// </summary>
        /// <returns></returns>
        public static string ConvertOrderStatus(int OrderStatus)
        {
            string status = null;
            try
            {
                // Produces the codes TradeStatus turns into labels; values other than 1, 0, -1 and
                // 2 return null.
                switch (OrderStatus)
                {
                    case 1:
                        status = "won";
                        break;

                    case 0:
                        status = "tie";
                        break;

                    case -1:
                        status = "lost";
                        break;

                    case 2:
                        status = "open";
                        break;
                }
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }

            return status;
        }

        public static string ConvertSymbolType(string SymbolType)
        {
            // Returns the code unchanged, which is the form the SymbolType converter labels.
            return SymbolType;
        }
    }
}
