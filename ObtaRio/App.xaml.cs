using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Torvavan.ViewModel;

namespace ObtaRio
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Loads the configuration, the data centre and the symbols, then shows the login window.
        /// MainWindow makes itself the application's main window, so closing it ends the program.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            StartUpViewModel startUp = ViewModelLocator.Instance.StartUpVM;
            if (!startUp.Init())
            {
                WinException.ShowMessage(startUp.Tips, "启动失败");
                Shutdown();
                return;
            }
            new WinLogin().Show();
        }
    }

    /// <summary>
    /// 总页数：记录数 / 每页记录数，向上取整
    /// </summary>
    public class PageCountConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            int count = values[0] is int ? (int)values[0] : 0;
            int size = values[1] is int ? (int)values[1] : 0;
            return size > 0 ? ((count + size - 1) / size).ToString() : "0";
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
