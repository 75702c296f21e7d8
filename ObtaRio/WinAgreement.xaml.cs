using System.Windows;

namespace ObtaRio
{
    /// <summary>
    /// WinAgreement.xaml 的交互逻辑; WinLogin handles its agree and disagree buttons.
    /// </summary>
    public partial class WinAgreement : Window
    {
        public WinAgreement()
        {
            InitializeComponent();
        }
    }
}
