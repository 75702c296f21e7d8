/*
 * Pages through two capital-flow listings on one page: the signed-in user's own records, and the
 * records of users whose direct agent is that user. Each listing keeps its own page number and its
 * own cached WHERE clause. The clause is built from that listing's filter controls the first time
 * it is needed after being cleared. The query button clears the clause and returns to page 1. The
 * first, previous, next and last buttons move the page within the page count shown on the page and
 * re-run the query, handing the clause, page and page size of 20 to the UserCenterViewModel in
 * DataContext.
 */
using Torvavan.Common;
using Torvavan.Models;
using Torvavan.ViewModel;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace ObtaRio.UserUC.PgUserCenter
{
    /// <summary>
    /// PgFundFlow.xaml 的交互逻辑
    /// </summary>
    public partial class PgFundFlow : Page
    {
        /// <summary>
        /// 每页记录数
        /// </summary>
        public static int pageSize { get { return 20; } }
        /// <summary>
        /// One-based page number of the own-records listing; only the query and navigation handlers
        /// change it, and it is passed into each Search call.
        /// </summary>
        private int page = 1;//当前页码
        public PgFundFlow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Does nothing, so neither listing is queried until one of the buttons is clicked.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// The task only queues the real work on the dispatcher, so the clause is built and the
        /// view model queried on the UI thread, where the filter controls can be read. The try
        /// covers only the scheduling; an exception inside the queued delegate is not caught here.
        /// The page argument is captured by value, so later changes to the field do not alter a
        /// search already queued.
        /// </summary>
        private void Search(int page)
        {
            try
            {
                Task.Factory.StartNew(new Action(()=> {
                    this.Dispatcher.BeginInvoke(new Action(() => {
                        string sql = this.GetSql();
                        if (this.DataContext is UserCenterViewModel)
                        {
                            (this.DataContext as UserCenterViewModel).QueryCaptialFlow(sql, page, pageSize);
                        }

                    }));
                }));
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Doubles each backslash, then each single quote, before the value is placed between
        /// single quotes in the clause; for example O'Neil becomes O''Neil. Null is returned as
        /// null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? value : value.Replace("\\", "\\\\").Replace("'", "''");
        }
        /// <summary>
        /// Cached WHERE clause for the own-records listing. Empty means GetSql rebuilds it from the
        /// controls; otherwise page navigation keeps using the filters from the last query even if
        /// the controls were edited since.
        /// </summary>
        string SqlWhere = "";
        /// <summary>
        /// Returns the cache when it is set and builds it only when it is empty. Before any query
        /// click the cache is empty, so the first navigation builds it from whatever the controls
        /// hold then. If building throws, the error is logged and the field's current content is
        /// returned.
        /// </summary>
        private string GetSql()
        {
            try
            {
                if (string.IsNullOrEmpty(SqlWhere))
                {
                    // Convert.ToInt32 turns a null selection into 0, which adds a type=0
                    // condition; only the value -100 leaves the type unfiltered.
                    int flowType = Convert.ToInt32(this.cbCapitalFlowType.SelectedValue);
                    string StartTime = EscapeSql(this.dpStartTime.Text);
                    string EndTime = EscapeSql(this.dpEndTime.Text);
                    // The clause always starts by restricting to the current UserID, and each
                    // later filter is appended with and. Example: type 3 and only a start text S
                    // give where userid = N and type=3 and changeTime>=unix_timestamp('S').
                    SqlWhere = string.Format("where userid = {0}", ViewModelLocator.Instance.UserID);
                    //查询流水类型
                    if (flowType != -100)
                    {
                        SqlWhere = string.Format("{0} and type={1}", SqlWhere, flowType);
                    }
                    //查询时间
                    if (!string.IsNullOrEmpty(StartTime) && !string.IsNullOrEmpty(EndTime))
                    {
                        // With both bounds set they form one parenthesised range; changeTime is
                        // compared with unix_timestamp of the picker text, so the date is
                        // converted by the database from the text as shown.
                        SqlWhere = string.Format("{0} and (changeTime >= unix_timestamp('{1}') and changeTime <= unix_timestamp('{2}'))", SqlWhere, StartTime, EndTime);
                    }
                    else
                    {
                        // Reached when at most one bound is set: each check adds a one-sided
                        // condition, and with neither set no time condition is added.
                        if (!string.IsNullOrEmpty(StartTime))
                        {
                            SqlWhere = string.Format("{0} and changeTime>=unix_timestamp('{1}')", SqlWhere, StartTime);
                        }
                        if (!string.IsNullOrEmpty(EndTime))
                        {
                            SqlWhere = string.Format("{0} and changeTime<=unix_timestamp('{1}')", SqlWhere, EndTime);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            return SqlWhere;
        }
        /// <summary>
        /// DataGridHelper recomputes the column widths when the grid first loads and again on every
        /// resize, so they follow the grid's current width.
        /// </summary>
        private void DataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            DataGridHelper.SetColumnsWidth(sender);
        }
        private void DataGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            DataGridHelper.SetColumnsWidth(sender);
        }
        //查询
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clearing the cache forces GetSql to read the current filter controls; page 1 is
                // chosen because the new filter can have fewer pages than the old position.
                SqlWhere = "";
                this.page = 1;
                Search(page);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        //首页
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // The page count is read from the runPageCount text; an empty text counts as 0 and
                // blocks navigation, and non-numeric text makes int.Parse throw, which the catch
                // logs.
                int totalCount = string.IsNullOrEmpty(this.runPageCount.Text) ? 0 : int.Parse(this.runPageCount.Text);//总页数
                // Returns when there are no pages or the listing is already on page 1, so no
                // repeat search is queued.
                if (totalCount == 0 || this.page == 1)
                {
                    return;
                }
                this.page = 1;
                Search(page);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        //上一页
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            try
            {
                int totalCount = string.IsNullOrEmpty(this.runPageCount.Text) ? 0 : int.Parse(this.runPageCount.Text);//总页数
                if (totalCount == 0 || this.page == 1)
                {
                    return;
                }

                // The page is above 1 here, so decrementing keeps it at 1 or more.
                this.page--;
                Search(page);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        //下一页
        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            try
            {
                int totalCount = string.IsNullOrEmpty(this.runPageCount.Text) ? 0 : int.Parse(this.runPageCount.Text);//总页数
                // Example: with 5 pages, next does nothing on page 5 and moves page 4 to 5.
                if (totalCount == 0 || this.page == totalCount)
                {
                    return;
                }
                this.page++;
                Search(page);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        //尾页
        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            try
            {
                int totalCount = string.IsNullOrEmpty(this.runPageCount.Text) ? 0 : int.Parse(this.runPageCount.Text);//总页数
                if (totalCount == 0 || this.page == totalCount)
                {
                    return;
                }
                // Jumps straight to the count read from the text.
                this.page = totalCount;
                Search(page);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Same dispatch pattern as Search, but it builds the customer clause and calls
        /// QueryMyCustomerCaptialFlow, so the two listings share no filter or page state.
        /// </summary>
        private void Search_Customer(int page)
        {
            try
            {
                Task.Factory.StartNew(new Action(() => {
                    this.Dispatcher.BeginInvoke(new Action(() => {
                        string sql = this.GetSql_Customer();
                        if (this.DataContext is UserCenterViewModel)
                        {
                            (this.DataContext as UserCenterViewModel).QueryMyCustomerCaptialFlow(sql, page, pageSize);
                        }

                    }));
                }));
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Cached clause for the customers' listing, cleared only by its own query button and
        /// independent of SqlWhere.
        /// </summary>
        string SqlWhere_Customer = "";
        private string GetSql_Customer()
        {
            try
            {
                if (string.IsNullOrEmpty(SqlWhere_Customer))
                {
                    // Same filter rules as GetSql, read from the _Customer controls instead.
                    int flowType = Convert.ToInt32(this.cbCapitalFlowType_Customer.SelectedValue);
                    string StartTime = EscapeSql(this.dpStartTime_Customer.Text);
                    string EndTime = EscapeSql(this.dpEndTime_Customer.Text);
                    // UserID fills both placeholders: rows must name the current user as direct
                    // agent, and the user's own rows are left out.
                    SqlWhere_Customer = string.Format("where directAgentID = {0} and userid != {0}", ViewModelLocator.Instance.UserID);
                    //查询流水类型
                    if (flowType != -100)
                    {
                        SqlWhere_Customer = string.Format("{0} and type={1}", SqlWhere_Customer, flowType);
                    }
                    //查询时间
                    if (!string.IsNullOrEmpty(StartTime) && !string.IsNullOrEmpty(EndTime))
                    {
                        SqlWhere_Customer = string.Format("{0} and (changeTime >= unix_timestamp('{1}') and changeTime <= unix_timestamp('{2}'))", SqlWhere_Customer, StartTime, EndTime);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(StartTime))
                        {
                            SqlWhere_Customer = string.Format("{0} and changeTime>=unix_timestamp('{1}')", SqlWhere_Customer, StartTime);
                        }
                        if (!string.IsNullOrEmpty(EndTime))
                        {
                            SqlWhere_Customer = string.Format("{0} and changeTime<=unix_timestamp('{1}')", SqlWhere_Customer, EndTime);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
            return SqlWhere_Customer;
        }

        private void Button_Click_5(object sender, RoutedEventArgs e)
        {
            try
            {
                // Resets only the customer listing's cache and page; the own-records listing keeps
                // its state.
                SqlWhere_Customer = "";
                this.page_Customer = 1;
                Search_Customer(page_Customer);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void Button_Click_6(object sender, RoutedEventArgs e)
        {
            try
            {
                // The customer navigation handlers read runPageCount_Customer, so they are bounded
                // by the customer listing's page count, not the own-records one.
                int totalCount = string.IsNullOrEmpty(this.runPageCount_Customer.Text) ? 0 : int.Parse(this.runPageCount_Customer.Text);//总页数
                if (totalCount == 0 || this.page_Customer == 1)
                {
                    return;
                }
                this.page_Customer = 1;
                Search_Customer(page_Customer);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void Button_Click_7(object sender, RoutedEventArgs e)
        {
            try
            {
                int totalCount = string.IsNullOrEmpty(this.runPageCount_Customer.Text) ? 0 : int.Parse(this.runPageCount_Customer.Text);//总页数
                if (totalCount == 0 || this.page_Customer == 1)
                {
                    return;
                }

                // The page is above 1 here, so it stays at 1 or more.
                this.page_Customer--;
                Search_Customer(page_Customer);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void Button_Click_8(object sender, RoutedEventArgs e)
        {
            try
            {
                int totalCount = string.IsNullOrEmpty(this.runPageCount_Customer.Text) ? 0 : int.Parse(this.runPageCount_Customer.Text);//总页数
                if (totalCount == 0 || this.page_Customer == totalCount)
                {
                    return;
                }
                // Example: with 3 pages, next moves 2 to 3 and does nothing on 3.
                this.page_Customer++;
                Search_Customer(page_Customer);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void Button_Click_9(object sender, RoutedEventArgs e)
        {
            try
            {
                int totalCount = string.IsNullOrEmpty(this.runPageCount_Customer.Text) ? 0 : int.Parse(this.runPageCount_Customer.Text);//总页数
                if (totalCount == 0 || this.page_Customer == totalCount)
                {
                    return;
                }
                // Jumps straight to the customer page count read from the text.
                this.page_Customer = totalCount;
                Search_Customer(page_Customer);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            try
            {
                // GetIndex counts from 0 within the rows currently loaded, so headers run from 1
                // on every page; the first row of page 2 is also labelled 1.
                e.Row.Header = e.Row.GetIndex() + 1;
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }


        /// <summary>
        /// Page number of the customers' listing, used by the _Customer handlers the same way page
        /// is used by the own-records ones.
        /// </summary>
        private int page_Customer = 1;//当前页码
    }
}
