/*
 * A header button opens and closes a popup that holds PopupContent. isFirstClicked records whether
 * the next header click should open (true) or close (false). While open, the popup closes itself
 * on an outside click. Popup_Closed then resets the flag, unless the press was on the Header
 * button, so that the click which follows closes instead of reopening. A press inside the content,
 * or a change in its mouse capture, also closes the popup and resets the flag.
 */
using Torvavan.Common;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObtaRio
{
    /// <summary>
    /// PopMenu.xaml 的交互逻辑
    /// </summary>
    public partial class PopMenu : UserControl
    {
        public PopMenu()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registered as dependency properties so XAML can style the header and supply the popup's
        /// content.
        /// </summary>
        public static readonly DependencyProperty HeaderStyleProperty = DependencyProperty.Register("HeaderStyle", typeof(Style), typeof(PopMenu), new PropertyMetadata());
        public static readonly DependencyProperty PopupContentProperty = DependencyProperty.Register("PopupContent", typeof(object), typeof(PopMenu), new PropertyMetadata());
        private bool isFirstClicked = true;
        public Style HeaderStyle
        {
            get { return (Style)GetValue(HeaderStyleProperty); }
            set { SetValue(HeaderStyleProperty, value); }
        }

        public object PopupContent
        {
            get { return GetValue(PopupContentProperty); }
            set { SetValue(PopupContentProperty, value); }
        }

        private void Header_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!(sender is Button)) return;
                if (isFirstClicked)
                {
                    Popup.IsOpen = true;
                    // StaysOpen false lets a click outside the popup close it, which raises
                    // Popup_Closed.
                    Popup.StaysOpen = false;
                    isFirstClicked = false;
                }
                else
                {
                    Popup.IsOpen = false;
                    Popup.StaysOpen = true;
                    isFirstClicked = true;
                }
            }
            catch (System.Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        private void Popup_Closed(object sender, EventArgs e)
        {
            try
            {
                // Example: with the popup open, pressing Header closes it while the button holds
                // capture, so the flag stays false. Header_Click then sets the flag back to true
                // rather than opening the popup again.
                if (Mouse.Captured is Button button && button != null && button.Name == "Header") return;
                isFirstClicked = true;
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        private void ContentPresenter_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // Pressing inside the content dismisses the menu, and resetting the flag makes the
                // next header click open it.
                Popup.IsOpen = false;
                isFirstClicked = true;
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        private void ContentPresenter_IsMouseCapturedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                Popup.IsOpen = false;
                isFirstClicked = true;
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
    }
}
