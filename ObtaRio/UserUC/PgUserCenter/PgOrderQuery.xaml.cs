/*
 * A WPF page that pages through two order histories: the signed-in user's own orders, and orders
 * of customers whose direct agent is that user. Each list keeps its own current page number and
 * cached filter string. The search buttons clear the cached filter and go to page 1, and four
 * paging buttons per list move the page within the count shown in a text element. Search and
 * Search_customer build or reuse the filter through GetSql/GetSql_customer, then pass the page, a
 * page size of 20 and "desc" to the UserCenterViewModel in the DataContext. Picking a symbol
 * reloads the matching type combo box with a -100 "all" entry in front.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Torvavan.Common;
using Torvavan.Models.DBModels;
using Torvavan.ViewModel;
using Torvavan.TradeEngine.Model;

namespace ObtaRio.UserUC.PgUserCenter
{
    /// <summary>
    /// PgOrderQuery.xaml 的交互逻辑
    /// </summary>
    public partial class PgOrderQuery : Page
    {
        /// <summary>
        /// Fixed number of rows requested per page by both queries.
        /// </summary>
        public static int pageSize
        {
            get { return 20; }
        }
        /// <summary>
        /// Current 1-based page of the own-order list, changed by the paging buttons and passed to
        /// Search.
        /// </summary>
        private int page = 1;
        /// <summary>
        /// Cached WHERE clause for the own-order query. While empty, the next GetSql rebuilds it
        /// from the filter controls. Once set it is reused, so paging keeps the filter from the
        /// last search press even if the controls were changed since.
        /// </summary>
        private string SqlWhere = "";
        /// <summary>
        /// Current 1-based page of the customer-order list, kept apart from page so the two lists
        /// page independently.
        /// </summary>
        private int page_customer = 1;
        /// <summary>
        /// Cached WHERE clause for the customer-order query, with the same empty-means-rebuild rule
        /// as SqlWhere.
        /// </summary>
        private string SqlWhere_customer = "";

        public PgOrderQuery()
        {
            InitializeComponent();
  
        }

        #region =====事件======

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        #region --订单查询--
        /// <summary>
        /// Clearing SqlWhere makes GetSql read the filter controls again, and the page resets to 1
        /// for the new result set.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SqlWhere = "";
                page = 1;
                Search(page);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Goes to the first page. The page count comes from the runPageCount text: empty or 0
        /// means there is nothing to page, and being on page 1 already skips a repeat query.
        /// Non-numeric text makes int.Parse throw, which is logged.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                int pagecount = string.IsNullOrEmpty(runPageCount.Text) ? 0 : int.Parse(runPageCount.Text);
                if (pagecount == 0 || page == 1)
                    return;

                page = 1;
                Search(page);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Previous page. The page-1 guard keeps the page from reaching 0.
        /// </summary>
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            try
            {
                int pagecount = string.IsNullOrEmpty(runPageCount.Text) ? 0 : int.Parse(runPageCount.Text);
                if (pagecount == 0 || page == 1)
                    return;

                page--;
                Search(page);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Next page, stopping at the shown count. For example, page 3 of 5 becomes 4, while page 5
        /// of 5 returns without a query.
        /// </summary>
        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            try
            {
                int pagecount = string.IsNullOrEmpty(runPageCount.Text) ? 0 : int.Parse(runPageCount.Text);
                if (pagecount == 0 || page == pagecount)
                    return;

                page++;
                Search(page);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Jumps straight to the last page, taken from the shown count.
        /// </summary>
        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            try
            {
                int pagecount = string.IsNullOrEmpty(runPageCount.Text) ? 0 : int.Parse(runPageCount.Text);
                if (pagecount == 0 || page == pagecount)
                    return;

                page = pagecount;
                Search(page);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        #endregion

        #region --我的客户订单--
        
        /// <summary>
        /// Customer-list search. It clears SqlWhere_customer so GetSql_customer rebuilds it, and
        /// restarts at page 1.
        /// </summary>
        private void Button_Click_5(object sender, RoutedEventArgs e)
        {
            try
            {
                SqlWhere_customer = "";
                page_customer = 1;
                Search_customer(page_customer);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// First page of the customer list, reading its count from runPageCount_Customer with the
        /// same empty-or-zero guard.
        /// </summary>
        private void Button_Click_6(object sender, RoutedEventArgs e)
        {
            try
            {
                int pagecount = string.IsNullOrEmpty(runPageCount_Customer.Text) ? 0 : int.Parse(runPageCount_Customer.Text);
                if (pagecount == 0 || page_customer == 1)
                    return;

                page_customer = 1;
                Search_customer(page_customer);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Previous customer page. The page-1 guard keeps page_customer at 1 or above.
        /// </summary>
        private void Button_Click_7(object sender, RoutedEventArgs e)
        {
            try
            {
                int pagecount = string.IsNullOrEmpty(runPageCount_Customer.Text) ? 0 : int.Parse(runPageCount_Customer.Text);
                if (pagecount == 0 || page_customer == 1)
                    return;

                page_customer--;
                Search_customer(page_customer);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Next customer page, bounded by the shown customer page count.
        /// </summary>
        private void Button_Click_8(object sender, RoutedEventArgs e)
        {
            try
            {
                int pagecount = string.IsNullOrEmpty(runPageCount_Customer.Text) ? 0 : int.Parse(runPageCount_Customer.Text);
                if (pagecount == 0 || page_customer == pagecount)
                    return;

                page_customer++;
                Search_customer(page_customer);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Last customer page, set directly to the shown count.
        /// </summary>
        private void Button_Click_9(object sender, RoutedEventArgs e)
        {
            try
            {
                int pagecount = string.IsNullOrEmpty(runPageCount_Customer.Text) ? 0 : int.Parse(runPageCount_Customer.Text);
                if (pagecount == 0 || page_customer == pagecount)
                    return;

                page_customer = pagecount;
                Search_customer(page_customer);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        #endregion

        /// <summary>
        /// Shared by both symbol combo boxes. The sender's Name picks which type combo box gets the
        /// list. The body is queued through a task and then Dispatcher.BeginInvoke, so it runs
        /// later on the UI thread. The try here covers only the scheduling.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        ComboBox combobox = sender as ComboBox;
                        symbols symbolinfo = (symbols)combobox.SelectedItem;
                        // Fetches risk-group entries for the selected symbol ID and the user's
                        // type, both passed as strings. A null result becomes an empty list, so
                        // the "all" row can still be inserted.
                        List<risk_group_inc> typelist = ViewModelLocator.Instance.SymbolVM.GetRiskGroupInc(symbolinfo.symbolID.ToString(), ViewModelLocator.Instance.UserVM.User.type.ToString());
                        if (typelist == null)
                            typelist = new List<risk_group_inc>();

                        // Index 0 holds a sentinel row whose optionType is "-100". GetSql reads
                        // that value as "no type filter".
                        typelist.Insert(0, new risk_group_inc() { riskGroupIncID = -100, optionType = "-100" });
                        if (combobox.Name == "cbSymbol")
                        {
                            cbSymbolType.ItemsSource = typelist;
                        }
                        else
                        {
                            cbSymbolType_Customer.ItemsSource = typelist;
                        }
                    }));
                });
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Column widths are recomputed when the grid first loads and again on every resize below.
        /// </summary>
        private void DataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            DataGridHelper.SetColumnsWidth(sender);
        }

        private void DataGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            DataGridHelper.SetColumnsWidth(sender);
        }


        
        #endregion

        #region ====方法======

        /// <summary>
        /// The page argument is captured by the lambda, so the query uses the value passed in at
        /// call time.
        /// </summary>
        private void Search(int page)
        {
            try
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // GetSql runs inside the dispatcher action because it reads combo boxes
                        // and date pickers, which belong to the UI thread.
                        string sqlwhere = GetSql();
                        if (this.DataContext is UserCenterViewModel)
                        {
                            (this.DataContext as UserCenterViewModel).QueryOrderByHistory(page, pageSize, sqlwhere, "desc");
                        }
                    }));
                });
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Doubles each single quote so a value stays inside its quoted SQL literal: O'Neil becomes
        /// O''Neil. Null is returned unchanged.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds the WHERE clause only when the cache is empty, otherwise returns the cached one.
        /// Each combo box uses -100 for "any". Example: user 7, symbol 3, every other combo at
        /// -100, and only a start text S gives "where userid = 7 and symbolid = 3 and
        /// openTime&gt;='S'".
        /// </summary>
        private string GetSql()
        {
            try
            {
                if (string.IsNullOrEmpty(SqlWhere))
                {
                    // Convert.ToInt32 turns a null SelectedValue into 0, and Convert.ToString
                    // turns it into an empty string. Neither equals the -100 sentinel, so a combo
                    // box with no selection still adds a condition.
                    int symbolid = Convert.ToInt32(cbSymbol.SelectedValue);
                    string symboltype =Convert.ToString(cbSymbolType.SelectedValue);
                    int position = Convert.ToInt32(cbPosition.SelectedValue);
                    int status = Convert.ToInt32(cbProfit.SelectedValue);
                    

                    // The date pickers' displayed text goes into the SQL as written, escaped and
                    // quoted, with no parsing into dates.
                    string begintime = dpStartTime.Text;
                    string endtime = dpEndTime.Text;

                    // The user ID is always the first condition, and every later filter is
                    // appended with "and".
                    SqlWhere = string.Format("where userid = {0}", ViewModelLocator.Instance.UserID);
                    ////品种
                    if (symbolid != -100)
                    {
                        SqlWhere = string.Format("{0} and symbolid = {1}", SqlWhere, symbolid);
                    }

                    ////类型
                    if (symboltype != "-100")
                    {
                        SqlWhere = string.Format("{0} and type = '{1}'", SqlWhere, EscapeSqlText(symboltype));
                    }

                    //// 持仓方向
                    if (position != -100)
                    {
                        // Position and status codes are mapped to their stored text by TabelConver
                        // before quoting.
                        SqlWhere = string.Format("{0} and position = '{1}'", SqlWhere, TabelConver.ConvertPosition(position));
                    }

                    ////订单状态
                    if (status != -100)
                    {
                        SqlWhere = string.Format("{0} and status = '{1}'", SqlWhere, TabelConver.ConvertOrderStatus(status));
                    }

                    ////开仓时间条件
                    if (!string.IsNullOrEmpty(begintime) && !string.IsNullOrEmpty(endtime))
                    {
                        SqlWhere = string.Format("{0} and openTime between '{1}' and '{2}'", SqlWhere, EscapeSqlText(begintime), EscapeSqlText(endtime));
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(begintime))
                        {
                            SqlWhere = string.Format("{0} and openTime>='{1}'", SqlWhere, EscapeSqlText(begintime));
                        }

                        if (!string.IsNullOrEmpty(endtime))
                        {
                            SqlWhere = string.Format("{0} and openTime<='{1}'", SqlWhere, EscapeSqlText(endtime));
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }

            // After an exception, whatever SqlWhere held at the failing step is returned.
            return SqlWhere;
        }

        /// <summary>
        /// Customer counterpart of Search. It calls QueryMyCustomerOrderByHistory with the captured
        /// page and GetSql_customer's clause.
        /// </summary>
        private void Search_customer(int page)
        {
            try
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        string sqlwhere = GetSql_customer();
                        if (this.DataContext is UserCenterViewModel)
                        {
                            (this.DataContext as UserCenterViewModel).QueryMyCustomerOrderByHistory(page, pageSize, sqlwhere, "desc");
                        }
                    }));
                });
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Same filter building as GetSql, using the _Customer controls and cache. The base
        /// condition selects orders whose directAgentID is the current user while excluding the
        /// user's own orders; the user ID fills {0} in both places.
        /// </summary>
        private string GetSql_customer()
        {
            try
            {
                if (string.IsNullOrEmpty(SqlWhere_customer))
                {
                    int symbolid = Convert.ToInt32(cbSymbol_Customer.SelectedValue);
                    string symboltype = Convert.ToString(cbSymbolType_Customer.SelectedValue);
                    int position = Convert.ToInt32(cbPosition_Customer.SelectedValue);
                    int status = Convert.ToInt32(cbProfit_Customer.SelectedValue);


                    string begintime = dpStartTime_Customer.Text;
                    string endtime = dpEndTime_Customer.Text;

                    SqlWhere_customer = string.Format("where directAgentID = {0} and userid != {0}", ViewModelLocator.Instance.UserID);
                    ////品种
                    if (symbolid != -100)
                    {
                        SqlWhere_customer = string.Format("{0} and symbolid = {1}", SqlWhere_customer, symbolid);
                    }

                    ////类型
                    if (symboltype != "-100")
                    {
                        SqlWhere_customer = string.Format("{0} and type = '{1}'", SqlWhere_customer, EscapeSqlText(symboltype));
                    }

                    //// 持仓方向
                    if (position != -100)
                    {
                        SqlWhere_customer = string.Format("{0} and position = '{1}'", SqlWhere_customer, TabelConver.ConvertPosition(position));
                    }

                    ////订单状态
                    if (status != -100)
                    {
                        SqlWhere_customer = string.Format("{0} and status = '{1}'", SqlWhere_customer, TabelConver.ConvertOrderStatus(status));
                    }

                    ////开仓时间条件
                    if (!string.IsNullOrEmpty(begintime) && !string.IsNullOrEmpty(endtime))
                    {
                        SqlWhere_customer = string.Format("{0} and openTime between '{1}' and '{2}'", SqlWhere_customer, EscapeSqlText(begintime), EscapeSqlText(endtime));
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(begintime))
                        {
                            SqlWhere_customer = string.Format("{0} and openTime>='{1}'", SqlWhere_customer, EscapeSqlText(begintime));
                        }

                        if (!string.IsNullOrEmpty(endtime))
                        {
                            SqlWhere_customer = string.Format("{0} and openTime<='{1}'", SqlWhere_customer, EscapeSqlText(endtime));
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }

            return SqlWhere_customer;
        }
        #endregion

        /// <summary>
        /// Numbers row headers from 1. This happens only when ItemsSource is a
        /// List&lt;view_orderlist&gt;, and only for rows whose index lies below the list count; row
        /// index 0 gets header 1. Any row past the list's items keeps no number.
        /// </summary>
        private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            try
            {
                DataGrid datagrid = sender as DataGrid;
                if (datagrid == null)
                    return;


                int count = 0;
                if (datagrid.ItemsSource is List<view_orderlist>)
                {
                    List<view_orderlist> list = datagrid.ItemsSource as List<view_orderlist>;
                    if (list != null)
                        count = list.Count;

                    if (e.Row.GetIndex() < count)
                    {
                        e.Row.Header = e.Row.GetIndex() + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
