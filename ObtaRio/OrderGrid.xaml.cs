/*
 * Shows the current day's orders for ViewModelLocator.Instance.UserID in a grid. It refreshes
 * them, together with the user's account data, on load and whenever the user center view model
 * raises its current-day timeout event. The grid itself only resizes its columns and numbers its
 * rows.
 */
using Torvavan.Common;
using Torvavan.ViewModel;
using System;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace ObtaRio
{
    /// <summary>
    /// OrderGrid.xaml 的交互逻辑
    /// </summary>
    public partial class OrderGrid : UserControl
    {
        /// <summary>
        /// Page 1 with a size of 10000, so a single request covers up to 10000 orders.
        /// </summary>
        private int page = 1;
        private int pageSize = 10000;
        public OrderGrid()
        {
            InitializeComponent();
        }

        private void todayOrder_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            DataGridHelper.SetColumnsWidth(sender);
        }

        private void QueryData()
        {
            try
            {

                // The background task only posts both queries back to the dispatcher, so they run
                // in order on the UI thread. An exception thrown inside them does not reach the
                // catch below.
                Task.Factory.StartNew(() =>
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // Orders are filtered by the current user id and sorted descending.
                        ViewModelLocator.Instance.UserCenterVM.QueryOrderByCurrentDay(page, pageSize, string.Format(" where userid = {0}", ViewModelLocator.Instance.UserID), "desc");
                    }));
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        ViewModelLocator.Instance.UserVM.QueryUserAccount();
                    }));
                });
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The view model raises this from its timer. Each raise refreshes both orders and
                // account. Removing first keeps one subscription however often the grid loads.
                ViewModelLocator.Instance.UserCenterVM.OnTimeOutByCurrentDay -= QueryData;
                ViewModelLocator.Instance.UserCenterVM.OnTimeOutByCurrentDay += QueryData;
                QueryData();
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        private void todayOrder_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based: the row at index 0 shows 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }
    }
}
