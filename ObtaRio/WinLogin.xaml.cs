/*
 * Runs the login window. It keeps the account and the agreement choice in LoginCache.xml in the
 * application folder, checks the input and starts the login on a background task. The constructor
 * makes sure the file and both nodes exist, Window_Loaded reads them back into the form, and the
 * checkbox handlers and the login click write them again. UserViewModel.Login reports through
 * OnLoginEvent, whose handler returns to the UI thread to open MainWindow and close this window,
 * or to show the failure with WinException. The agreement window feeds its radio buttons into the
 * same agreement checkbox.
 */
using Torvavan.Common;
using Torvavan.TradeEngine.Model;
using Torvavan.ViewModel;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace ObtaRio
{
    /// <summary>
    /// WinLogin.xaml 的交互逻辑
    /// </summary>
    public partial class WinLogin : Window
    {
        /// <summary>
        /// 文件路径
        /// </summary>
        private static string filePath;

        public WinLogin()
        {
            try
            {
                // The static path is set before any handler reads it; every XML call in this class
                // uses it.
                filePath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LoginCache.xml");
                InitializeComponent();
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;

                // Both nodes start empty on a first run so that loading and saving find them; an
                // empty Account leaves remember-me unticked and an empty IsAgreement fails
                // bool.TryParse.
                XmlHelper.CreateXml(filePath);
                if (!XmlHelper.IsExitXmlNode(filePath, "Account"))
                {
                    XmlHelper.AddXmlNode(filePath, "Account", string.Empty);
                }

                if (!XmlHelper.IsExitXmlNode(filePath, "IsAgreement"))
                {
                    XmlHelper.AddXmlNode(filePath, "IsAgreement", string.Empty);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }


        #region 事件
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                username.Text = XmlHelper.ReadXmlNodeValue(filePath,"Account");
                var agreementValue = XmlHelper.ReadXmlNodeValue(filePath, "IsAgreement");
                // Remember-me is inferred from whether an account was stored, not saved
                // separately.
                if (!string.IsNullOrEmpty(username.Text))
                {
                    isRecord.IsChecked = true;
                }
                else
                    isRecord.IsChecked = false;

                bool isAgreed;
                // The value is written elsewhere as IsChecked.ToString(), so "True" or "False"
                // parse; an empty or any other value leaves the box unticked.
                if (bool.TryParse(agreementValue, out isAgreed))
                {
                    isAgreement.IsChecked = isAgreed;
                }
                else
                    isAgreement.IsChecked = false;
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 窗口拖曳
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.ButtonState == MouseButtonState.Pressed)
                {
                    this.DragMove();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoginBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(username.Text) || string.IsNullOrEmpty(psw.Password))
                {
                    WinException.ShowMessage("账号或者密码不能为空!", "温馨提示", MessageBoxButton.OK, this);
                    return;
                }

                // Accepts exactly 11 digits that begin with 1 followed by 3, 5 or 8; any other
                // account text stops here with a prompt.
                if (!System.Text.RegularExpressions.Regex.IsMatch(username.Text, @"^1[358]\d{9}$"))
                {
                    WinException.ShowMessage("请正确输入手机号!", "温馨提示", MessageBoxButton.OK, this);
                    return;
                }

                UserViewModel uvm = ViewModelLocator.Instance.UserVM;
                // UserVM is a shared instance, so removing before adding keeps a single handler
                // however often this runs; without it each click would add another, and one result
                // would open several main windows.
                uvm.OnLoginEvent -= Uvm_OnLoginEvent;
                uvm.OnLoginEvent += Uvm_OnLoginEvent;

                // Login starts only when the agreement is already ticked; answering Yes to the
                // prompt just ticks it, and the user has to log in again.
                if (isAgreement.IsChecked == true)
                {
                    // Text and password are copied on the UI thread because the controls can't be
                    // read from the background task.
                    var name = username.Text;
                    var password = psw.Password;
                    loadingWait.Start();


                    // Login runs off the UI thread; its outcome arrives through Uvm_OnLoginEvent,
                    // which also stops loadingWait.
                    Task.Factory.StartNew(() => { uvm.Login(name, password); });
                    
                }
                else if (WinException.ShowMessage("您必须同意《我们的条款》才能登录交易，您确定同意吗？", "阅读确认", MessageBoxButton.YesNo, this) == MessageBoxResult.Yes)
                {
                    isAgreement.IsChecked = true;
                }
                else
                {
                    isAgreement.IsChecked = false;
                }
                // Saves both values whichever branch was taken; the last argument is true when
                // remember-me is unticked.
                XmlHelper.ChangedXml(filePath, "Account", this.username.Text, (bool)!isRecord.IsChecked);
                XmlHelper.ChangedXml(filePath, "IsAgreement", this.isAgreement.IsChecked.ToString(), (bool)!isRecord.IsChecked);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 登录回调
        /// </summary>
        private void Uvm_OnLoginEvent(ServiceResult<user> result)
        {
            try
            {
                // The event may be raised on the login task's thread, so the UI work below goes
                // through Dispatcher.Invoke.
                Task.Factory.StartNew(() =>
                {
                    if (result != null && result.Success)
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            MainWindow winMain = new MainWindow();
                            winMain.Show();

                            this.loadingWait.Stop();
                            this.Close();
                        }));
                    }
                    else
                    {
                        this.Dispatcher.Invoke(new Action(() =>
                        {
                            this.loadingWait.Stop();
                            // A null result falls back to a generic failure message; otherwise the
                            // service's own message is shown.
                            WinException.ShowMessage(result != null ? result.Msg : "登录失败，请重新登录！", "登录失败", MessageBoxButton.OK, this);
                        }));

                        
                    }
                }); 
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 关闭btn事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SystemCommands.CloseWindow(this);
                // Kills the current process right after the close, so the application ends here
                // whatever other windows or tasks exist.
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 用户协议
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                WinAgreement winAgreement = new WinAgreement();
                winAgreement.Show();

                // Both radio buttons feed Agree_Checked, which reads e.Source, so the agree radio
                // must be named "agree" to set the box.
                winAgreement.agree.Click += Agree_Checked;
                winAgreement.disagree.Checked += Agree_Checked;
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 协议选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Agree_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only the radio named "agree" copies its own state; any other radio clears the
                // agreement.
                RadioButton radio = e.Source as RadioButton;
                if (radio != null)
                {
                    if (radio.Name == "agree")
                    {
                        isAgreement.IsChecked = radio.IsChecked;
                    }
                    else
                    {
                        isAgreement.IsChecked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 记住我
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void isRecord_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Re-saves the account text, with the last argument true when the box is unticked.
                XmlHelper.ChangedXml(filePath, "Account", this.username.Text, (bool)!isRecord.IsChecked);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        
        /// <summary>
        /// 是否适用规则
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void isAgreement_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Writes "True" or "False" so that Window_Loaded can restore it with
                // bool.TryParse.
                XmlHelper.ChangedXml(filePath, "IsAgreement", this.isAgreement.IsChecked.ToString(), (bool)!isRecord.IsChecked);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 去 注册
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RegistBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ConfigHelper.GetURL("RG");
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// enter登录
        /// </summary>
        private void psw_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Return)
                {
                    // Reuses the login click path with null arguments, which LoginBtn_Click never
                    // reads.
                    this.LoginBtn_Click(null, null);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 忘记密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ForgetPWD_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ConfigHelper.GetURL("FP");
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion
    }
}
