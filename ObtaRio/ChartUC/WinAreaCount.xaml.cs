using Torvavan.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObtaRio.ChartUC
{
    /// <summary>
    /// WinAreaCount.xaml 的交互逻辑
    /// </summary>
    public partial class WinAreaCount : Window
    {
        public WinAreaCount()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 按下鼠标左键的时候
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so this runs only while that button
            // is pressed.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }
        /// <summary>
        /// 关闭窗遗
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The title-bar button and the footer button share this handler.
            SystemCommands.CloseWindow(this);
        }
    }
}
