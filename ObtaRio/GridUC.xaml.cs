/*
 * Code-behind for a grid control of quotations. Whenever the data grid loads or is resized, it
 * resizes its columns through DataGridHelper. When a row is selected, it finds the local display
 * symbol whose name equals the row's stock code and makes that symbol the candle view model's
 * selected item.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Torvavan.ViewModel;
using Torvavan.Common;
using Torvavan.Models;

namespace ObtaRio
{
    /// <summary>
    /// GridUC.xaml 的交互逻辑
    /// </summary>
    public partial class GridUC : UserControl
    {
        public GridUC()
        {
            InitializeComponent();
        }

        private void stockgrid_Loaded(object sender, RoutedEventArgs e)
        {
            DataGridHelper.SetColumnsWidth(sender);
        }

        private void stockgrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            DataGridHelper.SetColumnsWidth(sender);
        }

        /// <summary>
        /// 行情图加载本地客户端品种数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void stockgrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectedIndex is -1 when the selection is cleared. That case and
                // non-QuotationModel items are ignored, so the candle view model keeps its
                // previous symbol.
                if (stockgrid.SelectedItem is QuotationModel && stockgrid.SelectedIndex != -1)
                {
                    QuotationModel quotationModel = stockgrid.SelectedItem as QuotationModel;
                    // A null or empty symbol source skips the search, so nothing changes.
                    if (quotationModel != null && ViewModelLocator.Instance.SymbolVM.LocationDisplaySymbolSource != null && ViewModelLocator.Instance.SymbolVM.LocationDisplaySymbolSource.Count > 0)
                    {
                        for (int i = 0; i < ViewModelLocator.Instance.SymbolVM.LocationDisplaySymbolSource.Count; i++)
                        {
                            // Names are compared exactly. Only the first match is used, and the
                            // loop stops there.
                            if (ViewModelLocator.Instance.SymbolVM.LocationDisplaySymbolSource[i].symbolName == quotationModel.StockCode)
                            {
                                ViewModelLocator.Instance.CandleVM.SelectedSymbolItem = ViewModelLocator.Instance.SymbolVM.LocationDisplaySymbolSource[i];
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged under this method's name and are not rethrown, so a failed
                // lookup never breaks grid selection.
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
