/*
 * Main window of the program. It registers itself as the application's main window before building
 * its content, then subscribes to the user view-model's server feedback and the exception helper's
 * session-closed event. Both handlers pass their text to ShowMessage, which queues the message box
 * on this window's dispatcher, so the box is shown on the window's own thread whichever thread
 * raised the event. The buttons open the user centre or its fund-in path, and closing the window
 * closes the user view-model's services.
 */
using System;
using System.Reflection;
using System.Windows;
using Torvavan.Common;
using Torvavan.ViewModel;

namespace ObtaRio
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // TradeUC, WinUserCenter and PgUserInfo use Application.Current.MainWindow as this window.
            Application.Current.MainWindow = this;
            InitializeComponent();
            ViewModelLocator.Instance.UserVM.OnServiceFeedBack += UserVM_OnServiceFeedBack;
            ExceptionHelper.Instance.OnSessionClosed += ExceptionHelper_OnSessionClosed;
        }

        /// <summary>
        /// 服务器推送消息
        /// </summary>
        private void UserVM_OnServiceFeedBack(object sender, EventArgs e)
        {
            // Feedback carried in any other EventArgs type, or with no Msg, is ignored.
            var args = e as ServiceFeedBackEventArgs;
            if (args != null && args.Msg != null)
            {
                ShowMessage(args.Msg.Msg, "消息");
            }
        }

        /// <summary>
        /// 会话断开
        /// </summary>
        private void ExceptionHelper_OnSessionClosed(object sender, string e)
        {
            ShowMessage("与服务器的连接已断开！", "连接断开");
        }

        private void ShowMessage(string text, string title)
        {
            try
            {
                // BeginInvoke queues the work and returns without waiting, so this catch sees only
                // failures to queue, not failures of the message box itself.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    WinException.ShowMessage(text, title, MessageBoxButton.OK, this, false);
                }));
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void UserCenter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                new WinUserCenter().Show();
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void FundIn_Click(object sender, RoutedEventArgs e)
        {
            WinUserCenter.FundInClicked();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // This runs after the window has closed, so the services stop only once the window is
            // gone.
            ViewModelLocator.Instance.UserVM.CloseServices();
        }
    }
}
