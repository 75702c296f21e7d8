/*
 * Lists the customers whose direct agent is the signed-in user, filtered by login name, mobile,
 * user type and registration time, 20 per page. The query button clears the cached WHERE clause
 * and returns to page 1. The first, previous, next and last buttons change the page within the
 * count shown in runPageCount and re-run the search with the cached clause. Each search is queued
 * on the dispatcher, so GetSql reads the filter controls on the UI thread before the clause goes
 * to UserCenterViewModel.QueryMyCustomer.
 */
using Torvavan.Common;
using Torvavan.Models;
using Torvavan.Models.UserModels;
using Torvavan.ViewModel;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObtaRio.UserUC.PgUserCenter
{
    /// <summary>
    /// PgMyCustomers.xaml 的交互逻辑
    /// </summary>
    public partial class PgMyCustomers : Page
    {
        /// <summary>
        /// One-based page number passed to Search; only the query and navigation buttons change it.
        /// </summary>
        private int page = 1;//当前页码
        public PgMyCustomers()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 每页记录数
        /// </summary>
        public static int pageSize { get { return 20; } }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clearing the clause makes GetSql rebuild it from the current filters; page 1 is
                // chosen because a new filter can yield fewer pages.
                SqlWhere = "";
                this.page = 1;
                Search(page);
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// The task only posts the work back to the dispatcher; the try catches scheduling errors,
        /// not errors in the queued query. The page value is captured when the call is made.
        /// </summary>
        private void Search(int page)
        {
            try
            {
                Task.Factory.StartNew(new Action(()=> {
                    this.Dispatcher.BeginInvoke(new Action(()=> {
                        string sql = this.GetSql();
                        if(this.DataContext is UserCenterViewModel)
                        {
                            (this.DataContext as UserCenterViewModel).QueryMyCustomer(sql, page, pageSize);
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
        /// Doubles backslashes, then single quotes, before values are placed in the quoted literals
        /// of the clause; null passes through unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? value : value.Replace("\\", "\\\\").Replace("'", "''");
        }
        /// <summary>
        /// Empty means GetSql rebuilds it; otherwise paging reuses the clause from the last query
        /// even if the filters were edited since.
        /// </summary>
        string SqlWhere = "";
        /// <summary>
        /// Returns the cache when it is set and builds it only when it is empty, so the first
        /// navigation before any query builds it from the current controls.
        /// </summary>
        private string GetSql()
        {
            try
            {
                if (string.IsNullOrEmpty(SqlWhere))
                {
                    string userName = EscapeSql(this.txtName.Text);
                    string userPhone = EscapeSql(this.txtPhone.Text);
                    // SelectedValue is cast straight to KeyValueEntity; a null selection throws
                    // before SqlWhere is assigned, so the error is logged and an empty clause is
                    // returned. A Key of -1 adds no user-type condition.
                    int userType = ((KeyValueEntity)this.cbUserType.SelectedValue).Key;
                    string StartTime = EscapeSql(this.dpStartTime.Text);
                    string EndTime = EscapeSql(this.dpEndTime.Text);
                    // UserID fills both placeholders, matching rows whose direct agent is the user
                    // while leaving out the user's own row.
                    SqlWhere = string.Format("where directagentid = {0} and userid != {0}", ViewModelLocator.Instance.UserID);
                    if (!string.IsNullOrEmpty(userName))//用户名
                    {
                        // Name and mobile are exact matches; an empty box adds no condition.
                        SqlWhere = string.Format("{0} and loginname='{1}'", SqlWhere, userName);
                    }
                    if (!string.IsNullOrEmpty(userPhone))//手机号
                    {
                        SqlWhere = string.Format("{0} and mobile='{1}'", SqlWhere, userPhone);
                    }
                    //用户类型
                    if (userType != -1)
                    {
                        SqlWhere = string.Format("{0} and usertype={1}", SqlWhere, userType);
                    }
                    //查询时间
                    if (!string.IsNullOrEmpty(StartTime) && !string.IsNullOrEmpty(EndTime))
                    {
                        // Unlike the fund-flow page, regtime is compared with the picker text as a
                        // quoted string; start S and end E give and regtime between 'S' and 'E',
                        // which includes both ends.
                        SqlWhere = string.Format("{0} and regtime between '{1}' and '{2}'", SqlWhere, StartTime, EndTime);
                    }
                    else
                    {
                        // With only one bound set, a single one-sided condition is added; with
                        // neither, there is no time filter.
                        if (!string.IsNullOrEmpty(StartTime))
                        {
                            SqlWhere = string.Format("{0} and regtime>='{1}'", SqlWhere, StartTime);
                        }
                        if (!string.IsNullOrEmpty(EndTime))
                        {
                            SqlWhere = string.Format("{0} and regtime<='{1}'", SqlWhere, EndTime);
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
        //首页
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty page-count text counts as 0 and blocks navigation; non-numeric text
                // throws and the catch logs it.
                int totalCount = string.IsNullOrEmpty(this.runPageCount.Text) ? 0 : int.Parse(this.runPageCount.Text);//总页数
                // With no pages or already on page 1 there is nothing to do, so no search is
                // queued.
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

                // The page is above 1 here, so it stays at 1 or more.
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
                // Example: with 3 pages, next moves 2 to 3 and does nothing on 3.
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
        /// Does nothing, so no customers are loaded until the query or a navigation button is
        /// clicked.
        /// </summary>
        private void pageMyCustomer_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// DataGridHelper recomputes the column widths when the grid loads and again on every
        /// resize.
        /// </summary>
        private void DataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            DataGridHelper.SetColumnsWidth(sender);
        }
        private void DataGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            DataGridHelper.SetColumnsWidth(sender);
        }
        private void DataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            try
            {
                // GetIndex counts from 0 within the rows currently loaded, so headers start at 1
                // on every page; the first row of page 2 is also labelled 1.
                e.Row.Header = e.Row.GetIndex() + 1;
            }catch(Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
