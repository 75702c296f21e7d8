/*
 * Runs a WPF user center window whose menu buttons load pages into a Frame by relative XAML path.
 * The static FundInClicked keeps a single shared window, reopening it or bringing it forward, and
 * always ends on the fund in/out page. Each instance subscribes to the main window's Closing event
 * so it closes with it. The event handlers and FundInClicked catch exceptions, log them under the
 * method name and go on.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Torvavan.Common;

namespace ObtaRio
{
    /// <summary>
    /// WinUserCenter.xaml 的交互逻辑
    /// </summary>
    public partial class WinUserCenter : Window
    {
        WinUserCenter winuser;
        public WinUserCenter()
        {
            InitializeComponent();
            // The main window's Closing event holds a reference to every open instance, and each
            // one is closed as soon as the main window starts closing. An instance removes its
            // handler when it closes, so a closed one is not kept.
            Application.Current.MainWindow.Closing +=new CancelEventHandler(MainWindow_Closing);
            // The main window is kept in a local so the Closed handler unsubscribes from the same
            // window it subscribed to, even if Application.Current.MainWindow has changed by then.
            Window mainWindow = Application.Current.MainWindow;
            this.Closed += (s, e) => mainWindow.Closing -= MainWindow_Closing;
        }
        void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Closing here raises this window's Closed event, which removes this handler from
                // the main window.
                this.Close();
            }
            catch(Exception ex)
            {
                global::Torvavan.Common.Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        private void UserMsg_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Source is the element that raised the routed Click, so one handler can serve
                // every menu button; clicks from anything that is not a Button are ignored.
                var btn = (e.Source as Button);
                if (btn == null)
                {
                    return;
                }
                // Every menu choice first collapses frame_fundInOut, whichever page is chosen
                // next.
                frame_fundInOut.Visibility = System.Windows.Visibility.Collapsed;
                // Pages are chosen by the button's Name; an unknown name falls back to the user
                // info page.
                switch (btn.Name)
                {
                    case "UserMsg":
                        frame.Navigate(new Uri("UserUC/PgUserCenter/PgUserInfo.xaml", UriKind.Relative)); break;
                    case "FundInAndOut":
                        frame.Navigate(new Uri("UserUC/PgUserCenter/PgFundInAndOut.xaml", UriKind.Relative)); break;
                    case "FundFlow":
                        frame.Navigate(new Uri("UserUC/PgUserCenter/PgFundFlow.xaml", UriKind.Relative)); break;
                    case "OrderQuery":
                        frame.Navigate(new Uri("UserUC/PgUserCenter/PgOrderQuery.xaml", UriKind.Relative)); break;
                    case "MyCustomer":
                        frame.Navigate(new Uri("UserUC/PgUserCenter/PgMyCustomers.xaml", UriKind.Relative)); break;
                    default:
                        frame.Navigate(new Uri("UserUC/PgUserCenter/PgUserInfo.xaml", UriKind.Relative)); break;
                }
            }
            catch(Exception ex)
            {
                global::Torvavan.Common.Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!this.IsLoaded)
                {
                    return;
                }
                // The window is capped at the work area and given 70% of its width; a 1920-pixel
                // work area gives a width of 1344.
                this.MaxWidth = global::Torvavan.Common.WindowHelper.GetWorkSpace().Width;
                this.MaxHeight = global::Torvavan.Common.WindowHelper.GetWorkSpace().Height;
                this.Width = global::Torvavan.Common.WindowHelper.GetWorkSpace().Width * 0.7;
                // The user info page is the default; a page FundInClicked already asked for stays.
                if (frame.Source == null)
                    frame.Navigate(new System.Uri("UserUC/PgUserCenter/PgUserInfo.xaml", System.UriKind.Relative));
            }
            catch(Exception ex)
            {
                global::Torvavan.Common.Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        private void Title_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws if the left button is not pressed, hence the check.
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    DragMove();
                }
            }
            catch (Exception ex)
            {
                global::Torvavan.Common.Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // This closes through the normal Close path, so Closing and Closed still run.
                SystemCommands.CloseWindow(this);
            }
            catch (Exception ex)
            {
                global::Torvavan.Common.Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Holds the one window that FundInClicked shows; other instances made with the public
        /// constructor are not tracked here.
        /// </summary>
        private static WinUserCenter win;
        public static void FundInClicked()
        {
            try
            {
                // The stored window is reused while it is open; once closed, a new one is created
                // and shown.
                if (win == null || !win.IsVisible)
                {
                    // IsVisible is false both for a closed window and for a hidden one; either way
                    // a fresh window replaces it.
                    win = null;
                    win = new WinUserCenter();
                }
                else
                {
                    // An already visible window is only brought to the front; calling Show on it
                    // again does nothing.
                    win.Activate();
                }
                win.Show();
                // Navigation comes after Show, so an open window also switches to the fund page.
                win.frame.Navigate(new System.Uri("UserUC/PgUserCenter/PgFundInAndOut.xaml", System.UriKind.Relative));
            }
            catch (Exception ex)
            {
                global::Torvavan.Common.Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
