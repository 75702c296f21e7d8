/*
 * Code-behind for a user page that opens hyperlinks, validates and submits a password change,
 * refreshes user information in the background, and copies a button's Tag text to the clipboard.
 * The password change and the refresh both go through the page's DataContext, used as a
 * UserViewModel. Each handler catches exceptions and logs them with Logger.Error instead of
 * rethrowing.
 */
using Torvavan.Common;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Torvavan.ViewModel;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace ObtaRio.UserUC.PgUserCenter
{
    /// <summary>
    /// PgUserInfo.xaml 的交互逻辑
    /// </summary>
    public partial class PgUserInfo : Page
    {
        public PgUserInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 加载时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 打开URL
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                // e.Handled is set only after the start call succeeds. If it throws, the event
                // stays unhandled and the error is logged.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri));
                e.Handled = true;
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string pswOld = txtPsw.Password;
                string pswNew = txtNewpsw.Password;
                string pswRe = txtReNewpsw.Password;
                // Checks run in order: missing old password, then a mismatch with the
                // confirmation, then the format. Only the first failure is shown. An empty new
                // password that matches an empty confirmation passes the mismatch check and is
                // rejected by the format check.
                if (string.IsNullOrEmpty(pswOld))
                {
                    WinException.ShowMessage("请输入原始密码!", "温馨提示", MessageBoxButton.OK);
                    return;
                }
                if (pswNew != pswRe)
                {
                    WinException.ShowMessage("两次密码输入不一致!", "温馨提示", MessageBoxButton.OK);
                    return;
                }
                // The whole string must be 6 to 8 letters or digits. "abc123" passes, while
                // "abc12" (too short) and "abc-123" (hyphen) fail.
                Regex rex = new Regex(@"^[\da-zA-Z]{6,8}$");
                if (!rex.IsMatch(pswNew))
                {
                    WinException.ShowMessage("新密码格式不正确!", "温馨提示", MessageBoxButton.OK);
                    return;
                }
                // If the DataContext is not a UserViewModel, the click does nothing and shows no
                // message.
                if (this.DataContext is UserViewModel)
                {
                    UserViewModel uvm = this.DataContext as UserViewModel;
                    string msg = null;
                    // On failure, msg holds whatever ModifyPassword left in it, which stays null
                    // if that call sets nothing.
                    if (uvm.ModifyPassword(pswOld, pswNew, ref msg))
                    {
                        WinException.ShowMessage("密码修改成功!", "温馨提示", MessageBoxButton.OK);
                    }
                    else
                    {
                        WinException.ShowMessage(msg, "温馨提示", MessageBoxButton.OK);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// 刷新用户信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                var uvm = this.DataContext as UserViewModel;
                // The surrounding catch covers only creating and starting the task. Exceptions
                // thrown inside the lambda, including from QueryUserInfo, do not reach it.
                Task.Factory.StartNew(() =>
                    {
                        uvm.QueryUserInfo();
                        // The success message is shown on the UI thread after QueryUserInfo
                        // returns, whatever that call did.
                        this.Dispatcher.Invoke(new Action(() => {
                            WinException.ShowMessage("信息刷新成功。", "温馨提示", MessageBoxButton.OK, Application.Current.MainWindow);
                        }));
                    });
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                WinException.ShowMessage("信息刷新异常。", "温馨提示", MessageBoxButton.OK, Application.Current.MainWindow);

            }
        }
        /// <summary>
        /// 复制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            try
            {
                // If the clicked button's Tag is null, ToString throws, and the exception is
                // logged without copying anything.
                Clipboard.SetDataObject((sender as Button).Tag.ToString());
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
