using System.Windows;

namespace ObtaRio
{
    /// <summary>
    /// WinPop.xaml 的交互逻辑: the chart's price pop-up; its DataContext is a PopKLineModel.
    /// </summary>
    public partial class WinPop : Window
    {
        public WinPop()
        {
            InitializeComponent();
        }
    }
}
