/*
 * Small static helpers: WindowHelper gives the screen work area and starts a window drag from a
 * mouse press, and MathsHelper counts the decimal places of a number.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Torvavan.Common
{
    /// <summary>
    /// 窗口帮助类
    /// </summary>
    public static class WindowHelper
    {
        /// <summary>
        /// 工作区（不含任务栏）
        /// </summary>
        public static Rect GetWorkSpace()
        {
            return SystemParameters.WorkArea;
        }

        public static void DragMove(object sender, MouseButtonEventArgs e, Window window)
        {
            // Window.DragMove throws unless the left button is down, so other buttons and releases
            // are skipped.
            if (e.ChangedButton == MouseButton.Left && e.ButtonState == MouseButtonState.Pressed)
            {
                window.DragMove();
            }
        }
    }

    /// <summary>
    /// 数学帮助类
    /// </summary>
    public static class MathsHelper
    {
        /// <summary>
        /// 小数位数
        /// </summary>
        public static int DecaiamlNumberLengths(double value)
        {
            // The decimal form drops a double's binary noise, so 0.1 gives "0.1" and 1 place, and
            // 1.25 gives 2. The invariant culture keeps '.' as the separator. NaN, infinity or
            // values beyond decimal's range throw here.
            var text = ((decimal)value).ToString(System.Globalization.CultureInfo.InvariantCulture);
            int point = text.IndexOf('.');
            return point < 0 ? 0 : text.Length - point - 1;
        }
    }
}
