/*
 * Shows a custom dialog that works like MessageBox and reports which button was pressed.
 * ShowMessage keeps a single window in a static field and closes any earlier one. It then sizes
 * the width from the text length, builds button labels from the MessageBoxButton value and
 * positions the window before showing it. Button_Click turns the clicked label back into a
 * MessageBoxResult on that same static window and closes it, which is how a modal ShowMessage gets
 * the choice it returns. SetText later changes the current window's text through its dispatcher,
 * so ShowMessage must have run first.
 */
using Torvavan.Common;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace ObtaRio
{
    /// <summary>
    /// WinException.xaml 的交互逻辑
    /// </summary>
    public partial class WinException : Window
    {
        /// <summary>
        /// The one dialog currently open; ShowMessage replaces it on each call, and Button_Click,
        /// Window_MouseDown and SetText all act on it rather than on this.
        /// </summary>
        private static WinException win;
        /// <summary>
        /// 异常信息
        /// </summary>
        public string ExceptionText { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string ExceptionTitle { get; set; }
        /// <summary>
        /// 按钮集合
        /// </summary>
        public IEnumerable<Button> Buttons { get; set; }

        /// <summary>
        /// Filled by ShowMessage with one button per choice; its labels must match the strings in
        /// Button_Click, because the result is read back from the label text.
        /// </summary>
        public List<Button> LButtons { get; set; }
        /// <summary>
        /// 消息类型
        /// </summary>
        private MessageBoxResult MsgResult { get; set; }

        /// <summary>
        /// Width in device-independent units allowed per character when sizing the window from the
        /// message length.
        /// </summary>
        private static double oneFontWidth = 18;

        /// <summary>
        /// 异常文本
        /// </summary>
        public WinException()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 显示异常
        /// </summary>
        /// <param name="text">异常信息</param>
        /// <param name="title">标题</param>
        /// <param name="button">显示按钮</param>
        public static MessageBoxResult ShowMessage(string text, string title, MessageBoxButton button = MessageBoxButton.OK, Window owner = null, bool isModalWindow = true, bool isTopmost = false)
        {
            try
            {
                double top = 0;
                double left = 0;

                // Only one dialog is kept at a time, so an earlier one is closed before the field
                // is overwritten.
                if (win != null)
                    win.Close();

                win = new WinException();
                win.ExceptionText = text;
                win.Title = title;
                win.Topmost = isTopmost;
                win.ExceptionTitle = title;
                win.LButtons = new List<Button>();
               
                // Width grows with the character count plus the text element's left margin on both
                // sides; e.g. 12 characters with a margin of 20 give 12*18 + 40 = 256.
                win.Width = text.Length * oneFontWidth + win.text.Margin.Left * 2;

                switch (button)
                {
                    case MessageBoxButton.OK:
                        win.LButtons.Add(new Button() { Content = "确定"});
                        break;
                    case MessageBoxButton.OKCancel:
                        win.LButtons.Add(new Button() { Content = "确定" });
                        win.LButtons.Add(new Button() { Content = "取消" });
                        break;
                    case MessageBoxButton.YesNo:
                        win.LButtons.Add(new Button() { Content = "是" });
                        win.LButtons.Add(new Button() { Content = "否" });
                        break;
                    case MessageBoxButton.YesNoCancel:
                        win.LButtons.Add(new Button() { Content = "是" });
                        win.LButtons.Add(new Button() { Content = "否" });
                        win.LButtons.Add(new Button() { Content = "取消" });
                        break;
                    default:
                        break;
                }
                if (owner != null)
                {
                    // Setting Owner can throw, for instance when the owner window has not been
                    // shown yet; the catch then centers the dialog by hand, the same way as when
                    // no owner is given.
                    try
                    {
                        win.Owner = owner;
                        win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    }
                    catch(Exception)
                    {
                        win.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        // Centers within the area WindowHelper.GetWorkSpace returns: with a
                        // 1920x1040 area and a 400x200 window, top = (1040-200)/2 = 420 and left =
                        // (1920-400)/2 = 760.
                        top = (WindowHelper.GetWorkSpace().Height - win.Height) / 2.0;
                        left = (WindowHelper.GetWorkSpace().Width - win.Width) / 2.0;
                        win.Top = top;
                        win.Left = left;

                    }
                }
                else
                {
                    win.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    top = (WindowHelper.GetWorkSpace().Height - win.Height) / 2.0;
                    left = (WindowHelper.GetWorkSpace().Width - win.Width) / 2.0;
                    win.Top = top;
                    win.Left = left;
                }
                
                win.Topmost = true;
                // ShowDialog blocks until Button_Click closes the window, so MsgResult holds the
                // choice when it is returned; Show returns at once, so a non-modal call returns
                // MsgResult's default, MessageBoxResult.None.
                if (isModalWindow)
                {
                    win.ShowDialog();
                }
                else
                {
                    win.Show();
                }
                return win.MsgResult;
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }

            // Reached only after a logged exception, so the caller sees Cancel.
            return MessageBoxResult.Cancel;
        }

        #region 按钮事件
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button btn = sender as Button;
                if (btn != null)
                {
                    // The result is decided by the button's label text, so any label outside these
                    // four yields None.
                    switch (btn.Content.ToString())
                    {
                        case "确定":
                            win.MsgResult = MessageBoxResult.OK;
                            break;
                        case "是":
                            win.MsgResult = MessageBoxResult.Yes;
                            break;
                        case "否":
                            win.MsgResult = MessageBoxResult.No;
                            break;
                        case "取消":
                            win.MsgResult = MessageBoxResult.Cancel;
                            break;
                        default:
                            win.MsgResult = MessageBoxResult.None;
                            break;
                    }
                }
                else
                    win.MsgResult = MessageBoxResult.None;
                // Closing here is what ends ShowDialog in ShowMessage and lets it return
                // MsgResult.
                SystemCommands.CloseWindow(win);
            }
            catch (Exception exception)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, exception);
            }
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            WindowHelper.DragMove(sender, e, win);
        }
        #endregion

        /// <summary>
        /// 更新异常信息
        /// </summary>
        /// <param name="text"></param>
        public static void SetText(string text)
        {
            try
            {
                // BeginInvoke queues the update on the dialog's UI thread, so callers on other
                // threads can use it; if no dialog has been shown, win is null and the exception
                // is logged.
                win.Dispatcher.BeginInvoke(new Action(() =>
                {
                    win.ExceptionText = text;
                }));
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

    }
}
