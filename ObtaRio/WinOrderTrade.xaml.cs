using Torvavan.Common;
using Torvavan.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObtaRio
{
    /// <summary>
    /// WinOrderTrade.xaml 的交互逻辑
    /// </summary>
    public partial class WinOrderTrade : Window
    {
        /// <summary>
        /// 构造函数初始化
        /// </summary>
        public WinOrderTrade()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 窗口加载完成事件
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// 取消按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancleBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SystemCommands.CloseWindow(this);
            }
            catch (Exception ex)
            {
            	Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 确认按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ConfirmBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int type = 1;
                // The window closes before the order is placed, so it is gone even when PlaceOrder
                // throws. That exception is only logged.
                Close();
                // The direction is -1 only when up is Collapsed. Visible and Hidden both give 1.
                if (up.Visibility == Visibility.Collapsed)
                {
                    type = -1;
                }
                ViewModelLocator.Instance.UserCenterVM.PlaceOrder(type);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 窗口拖曳事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove needs the left button held down. Anything it throws is logged rather
                // than shown to the user.
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    this.DragMove();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
