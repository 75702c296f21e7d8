/*
 * Code-behind for MinTrendChart, which only loads its XAML-defined content in the constructor; no
 * other behavior is defined here.
 */
using System.Windows;
using System.Windows.Controls;
using Torvavan.Common;
using Torvavan.ViewModel;
using Torvavan.Models;

namespace ObtaRio
{
    /// <summary>
    /// MinTrendChart.xaml 的交互逻辑
    /// </summary>
    public partial class MinTrendChart : UserControl
    {
        public MinTrendChart()
        {
            InitializeComponent();
        }
    }
}
