/*
 * Backs the user-center screens, which show today's orders with a live countdown and profit, place
 * orders, and run paged history, customer and capital-flow queries. The queries pass
 * ViewModelLocator's current user ID to IUserCenterService and publish results through notifying
 * properties. A failed query publishes an empty page. Today's orders are kept live in two ways: a
 * ThreadHelper loop started by QueryOrderByCurrentDay, and quote messages from IQuotationService
 * that reprice open orders. PlaceOrder takes its inputs from other view models and reports every
 * outcome through OnOrderDefeatEvent.
 */
using Torvavan.Common;
using Torvavan.Models.DBModels;
using Torvavan.Models.UserModels;
using Torvavan.Service;
using Torvavan.TradeEngine.Model;
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;

namespace Torvavan.ViewModel
{
    public class UserCenterViewModel : ViewModelBase
    {
        private IUserCenterService iService;
        private IPlaceOrderService iPlaceOrderService;

        /// <summary>
        /// This is the countdown loop for today's orders. It is replaced on each
        /// QueryOrderByCurrentDay, and the previous loop is stopped first.
        /// </summary>
        private ThreadHelper _ThreadHelper;
        private string _allMoney;
        private string _profit;
        /// <summary>
        /// This collection is rebuilt from the same query result on every countdown tick. The quote
        /// handler locks it while it reprices entries.
        /// </summary>
        private ObservableCollection<TradeEngine.Model.view_orderlist> _LocationBinaryOrderSource;

        private PagingEntity<view_orderlist> _HistoryOrderSource;

        private PagingEntity<view_orderlist> _MyCustomerHistoryOrderSource;

        private PagingEntity<view_mycustomer> _MyCustomer;

        private PagingEntity<view_capital_flow> _CapitalFlow;

        private PagingEntity<view_capital_flow> _MyCustomerCapitalFlow;
        public UserCenterViewModel(IUserCenterService iService, IPlaceOrderService iPlaceOrderService, IQuotationService iQuotesService)
        {
            try
            {
                this.iPlaceOrderService = iPlaceOrderService;
                this.iService = iService;
                iQuotesService.MessageReceived += IQuotesService_MessageReceived;
            }
            catch (Exception ex)
            {
                Common.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        #region Page
        /// <summary>
        /// Direction filter. Key -100 is the "all" entry, as in the other filter lists here; 1 and
        /// -1 pick the two directions.
        /// </summary>
        public List<KeyValueEntity> Position
        {

            get
            {
                return new List<KeyValueEntity>() { new KeyValueEntity() { Key = -100, Value = "全部" }, new KeyValueEntity() { Key = 1, Value = "涨" }, new KeyValueEntity() { Key = -1, Value = "跌" } };
            }
        }

        /// <summary>
        /// Result filter keys: -100 all, 1 win, 0 flat, -1 loss, 2 unsettled.
        /// </summary>
        public List<KeyValueEntity> TradeStatus
        {

            get
            {
                return new List<KeyValueEntity>() { new KeyValueEntity() { Key = -100, Value = "全部" }, new KeyValueEntity() { Key = 1, Value = "盈" }, new KeyValueEntity() { Key = 0, Value = "平" }, new KeyValueEntity() { Key = -1, Value = "亏" }, new KeyValueEntity() { Key = 2, Value = "未结单" } };
            }
        }

        /// <summary>
        /// 商品组策略商品列表
        /// </summary>
        public ObservableCollection<TradeEngine.Model.symbols> SymbolSource
        {
            get
            {
                // The result stays null only if building the list throws; the exception is logged
                // and null is returned.
                ObservableCollection<TradeEngine.Model.symbols> symbolSource = null;
                try
                {
                    // A new collection is built on every read, with the -100 "all" entry first and
                    // then each symbol from SymbolVM.LocationSymbolSource.
                    symbolSource = new ObservableCollection<TradeEngine.Model.symbols>() { new TradeEngine.Model.symbols() { symbolID = -100, cnName = "全部" } };
                    ObservableCollection<TradeEngine.Model.symbols> LocationSymbolSource = ViewModelLocator.Instance.SymbolVM.LocationSymbolSource;
                    if (LocationSymbolSource != null)
                    {
                        foreach (var item in LocationSymbolSource)
                        {
                            symbolSource.Add(item);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Common.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                }
                return symbolSource;
            }
            set
            {
                // The assigned value is ignored. Setting the property only tells bindings to read
                // the getter again, which rebuilds the list from SymbolVM.
                this.RaisePropertyChanged("SymbolSource");
            }
        }
        /// <summary>
        /// 周期类型列表
        /// </summary>
        public ObservableCollection<Models.DBModels.risk_group_inc> RiskGroupIncSource
        {
            get
            {
                // The first entry uses optionType "-100" as the "all" choice, followed by
                // SymbolVM's cycle types.
                ObservableCollection<Models.DBModels.risk_group_inc> riskGroupIncSource = new ObservableCollection<Models.DBModels.risk_group_inc>() { new Models.DBModels.risk_group_inc() { optionType = "-100" } };
                foreach (var item in ViewModelLocator.Instance.SymbolVM.LocationRiskGroupIncSource)
                {
                    riskGroupIncSource.Add(item);
                }
                return riskGroupIncSource;
            }
            set
            {
                // As with SymbolSource, assigning only raises the notification, and the getter
                // rebuilds the list when it is read.
                this.RaisePropertyChanged("RiskGroupIncSource");
            }
        }

        public List<KeyValueEntity> CapitalFlowType
        {
            get
            {
                // Capital-flow type filter. -100 is "all", and the other keys are the flow type
                // codes shown with their labels.
                return new List<KeyValueEntity>() { new KeyValueEntity() { Key = -100, Value = "全部" }, 
                    new KeyValueEntity() { Key = 8, Value = "入金" },
                new KeyValueEntity() { Key = 9, Value = "出金" },
                new KeyValueEntity() { Key = 10, Value = "交易盈亏" },
                new KeyValueEntity() { Key = 11, Value = "履约金变动" },
                new KeyValueEntity() { Key = 14, Value = "交易手续费" },
                new KeyValueEntity() { Key = 15, Value = "交易手续费返还" }
                };
            }
        }

        /// <summary>
        /// 单日交易总金额
        /// </summary>
        public string AllMoney
        {
            get { return _allMoney; }
            set
            {
                try
                {
                    _allMoney = value;
                    this.RaisePropertyChanged("AllMoney");
                }
                catch (Exception ex)
                {
                    Common.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        public string Profit
        {
            get { return _profit; }
            set
            {
                try
                {
                    _profit = value;
                    this.RaisePropertyChanged("Profit");
                }
                catch (Exception ex)
                {
                    Common.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        /// <summary>
        /// 当日下单记录
        /// </summary>
        public ObservableCollection<view_orderlist> LocationBinaryOrderSource
        {
            get
            {
                return _LocationBinaryOrderSource;
            }
            set
            {
                try
                {
                    _LocationBinaryOrderSource = value;
                    // A null value is stored without raising a notification, so bindings keep
                    // showing the previous collection.
                    if (value != null)
                    {
                        this.RaisePropertyChanged("LocationBinaryOrderSource");
                    }
                }
                catch (Exception ex)
                {
                    Common.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }
        /// <summary>
        /// 今日下单
        /// </summary>
        /// <param name="where"></param>
        public void QueryOrderByCurrentDay(int page, int pageSize, string where, string orderby = "desc")
        {
            try
            {
                // The service filters by the current user ID together with the caller's where
                // clause and sort direction.
                ServiceResult<PagingEntity<view_orderlist>> result = iService.QueryOrderByCurrentDay(ViewModelLocator.Instance.UserID, page, pageSize, where, orderby);
                if (result.Success)
                {
                    // The UI list is sorted by each order's currentTime, newest first.
                    this.LocationBinaryOrderSource = new ObservableCollection<view_orderlist>(result.Data.IResult.OrderByDescending((n => { return n.currentTime; })));
                    //计算总金额
                    decimal allMoney = 0;
                    decimal profit = 0;
                    // These totals sum amount and profit as the service returned them. The live
                    // profit changes made later by the loop and the quote handler do not update
                    // Profit or AllMoney.
                    foreach (var order in result.Data.IResult)
                    {
                        allMoney = allMoney + order.amount;
                        profit = profit + order.profit;
                    }
                    this.Profit = profit.ToString("f");
                    this.AllMoney = allMoney.ToString("f");
                    // Stops the loop left over from a previous query before one is started for
                    // this result.
                    if (_ThreadHelper != null)
                    {
                        _ThreadHelper.Stop();
                    }
                    // This is the reference point for elapsed time. Every tick measures how long
                    // it has been since this query ran.
                    DateTime StartTime = DateTime.Now;
                    _ThreadHelper = new Common.ThreadHelper();
                    _ThreadHelper.Start(() =>
                    {
                        // This delegate's return value goes back to ThreadHelper. It returns false
                        // when no order is open or some order has run out, and true otherwise,
                        // after a one-second sleep.
                        var now = DateTime.Now;
                        bool isexec = false;
                        bool isfinish = false;
                        for (int i = 0; i < result.Data.IResult.Count; i++)
                        {
                            var item = result.Data.IResult[i];
                            if (item.status == "open")
                            {
                                isexec = true;
                                // Locks the shared quotation list while scanning it. The first row
                                // whose StockName equals the order's symbol supplies the current
                                // rate.
                                lock (ViewModelLocator.Instance.QuotationVM.Quotations)
                                {
                                    foreach (var row in ViewModelLocator.Instance.QuotationVM.Quotations)
                                    {
                                        if (row.StockName == item.symbolName)
                                        {
                                            item.currentRate = Convert.ToDecimal(row.CurrentPrice);
                                            break;
                                        }
                                    }
                                }

                                var interval = now - StartTime;
                                var beginCount = item.currentTime - item.time;
                                // remaining is the order's span from time to currentTime minus the
                                // seconds elapsed since the query, rounded to whole seconds. For
                                // example, a span of 90 s with 30 s elapsed gives 60 s, which
                                // displays as 00:01:00.
                                var remaining = new TimeSpan(0, 0, Convert.ToInt32(beginCount.TotalSeconds - interval.TotalSeconds));
                                // One expired order is enough for the tick to report a timeout
                                // after the list is republished.
                                if (remaining.TotalSeconds <= 0)
                                {
                                    item.CountDown = "--:--:--";
                                    item.CountDownPercent = 0;
                                    isfinish = true;
                                }
                                else
                                {
                                    item.CountDown = string.Format("{0:hh\\:mm\\:ss}", remaining);
                                    // The progress fraction is remaining seconds over the span
                                    // from openTime to currentTime, capped at 1. For example, 60 s
                                    // remaining out of a 120 s span gives 0.5.
                                    var m = remaining.TotalSeconds / (item.currentTime - item.openTime).TotalSeconds;
                                    item.CountDownPercent = m > 1 ? 1 : m;
                                    // Profit is all-or-nothing. A price above the opening rate
                                    // pays potentialGains on a non-put order and loses the full
                                    // amount on a put; a lower price does the reverse; an equal
                                    // price gives 0. For example, with amount 100 and gains 80, a
                                    // rise makes a put -100 and a call 80.
                                    if (item.currentRate > item.originalRate)
                                    {
                                        if (item.position == "put")
                                        {
                                            item.profit = 0 - item.amount;
                                        }
                                        else
                                        {
                                            item.profit = item.potentialGains.Value;
                                        }
                                    }
                                    else if (item.currentRate < item.originalRate)
                                    {
                                        if (item.position == "put")
                                        {
                                            item.profit = item.potentialGains.Value;
                                        }
                                        else
                                        {
                                            item.profit = (0 - item.amount);
                                        }
                                    }
                                    else
                                    {
                                        item.profit = 0;
                                    }
                                }
                            }
                            else
                            {
                                // Orders that are not open get a blank countdown and no progress,
                                // and their profit is left as it was.
                                item.CountDown = "--:--:--";
                                item.CountDownPercent = 0;
                            }
                        }
                        // Publishes a fresh collection every tick, again sorted by currentTime
                        // descending, so bindings pick up the recomputed fields.
                        this.LocationBinaryOrderSource = new ObservableCollection<view_orderlist>(result.Data.IResult.OrderByDescending((n => { return n.currentTime; })));
                        if (!isexec)
                        {
                            return false;
                        }
                        System.Threading.Thread.Sleep(1000);
                        if (isfinish)
                        {
                            if (OnTimeOutByCurrentDay != null)
                            {
                                // The timeout handlers run on their own thread, so the delegate
                                // returns false without waiting for them.
                                new Thread(() =>
                                    {
                                        OnTimeOutByCurrentDay();
                                    }).Start();
                            }
                            return false;
                        }
                        return true;
                    });
                }
            }
            catch (Exception exp)
            {
                Common.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, exp);
            }
        }
        private void IQuotesService_MessageReceived(object sender, SocketResult res)
        {
            try
            {
                // Quotes are ignored until today's orders have been loaded.
                if (res != null && this.LocationBinaryOrderSource != null)
                {
                    // Maps the feed's symbol name to the name used in orders. If there is no
                    // match, the message is dropped.
                    string symbolName = ViewModelLocator.Instance.TryGetStockName(res.SymbolName);
                    if (string.IsNullOrEmpty(symbolName))
                        return;
                    lock (this.LocationBinaryOrderSource)
                    {
                        if (this.LocationBinaryOrderSource.Count > 0)
                        {
                            for (int i = 0; i < this.LocationBinaryOrderSource.Count; i++)
                            {
                                var item = this.LocationBinaryOrderSource[i];
                                // Only open orders on the quoted symbol are repriced. The profit
                                // rule is the same one the countdown loop applies.
                                if (item.status == "open" && item.symbolName == symbolName)
                                {
                                    item.currentRate = Convert.ToDecimal(res.CurrentPrice);
                                    if (item.currentRate > item.originalRate)
                                    {
                                        if (item.position == "put")
                                        {
                                            item.profit = 0 - item.amount;
                                        }
                                        else
                                        {
                                            item.profit = item.potentialGains.Value;
                                        }
                                    }
                                    else if (item.currentRate < item.originalRate)
                                    {
                                        if (item.position == "put")
                                        {
                                            item.profit = item.potentialGains.Value;
                                        }
                                        else
                                        {
                                            item.profit = (0 - item.amount);
                                        }
                                    }
                                    else
                                    {
                                        item.profit = 0;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Common.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, exp);
            }
        }
        /// <summary>
        /// Raised with the service's order result, including success, and with local error codes:
        /// -901 for a non-tradable symbol, -902 for a bad price and -900 for an exception.
        /// </summary>
        public event OrderDefeat OnOrderDefeatEvent;

        public delegate void OrderDefeat(ServiceResult<string> res);
        /// <summary>
        /// 下单
        /// </summary>
        /// <param name="position"></param>
        public void PlaceOrder(int position)
        {
            try
            {
                // User, account, stake and symbol all come from the shared view models, so those
                // selections must exist before this runs.
                int userid = ViewModelLocator.Instance.UserVM.User.userID;
                int accountid = ViewModelLocator.Instance.UserVM.UserAccount.accountID; ;
                int investamount = ViewModelLocator.Instance.TradeMethodVM.TradeMoney;
                int symbolid = ViewModelLocator.Instance.CandleVM.SelectedSymbolItem.symbolID;

                //商品不可交易
                if (ViewModelLocator.Instance.CandleVM.SelectedSymbolItem.enable == 1)
                {
                    if (OnOrderDefeatEvent != null)
                    {
                        OnOrderDefeatEvent(new ServiceResult<string>() { Code = -901, Msg = "该商品不可交易。" });
                    }
                    return;
                }
                string optiontype = ViewModelLocator.Instance.CandleVM.SelectedCycleItem.optionType;
                // The opening rate is the selected quotation's current price. A zero or negative
                // price stops the order with code -902.
                decimal originalrate = (decimal)ViewModelLocator.Instance.QuotationVM.SelectedQuotation.CurrentPrice;
                if (originalrate <= 0)
                {
                    if (OnOrderDefeatEvent != null)
                    {
                        OnOrderDefeatEvent(new ServiceResult<string>() { Code = -902, Msg = "商品价格异常，不可交易。" });
                    }
                    return;
                }

                var res = iPlaceOrderService.OrderTrade(userid, accountid, position, investamount, originalrate, symbolid, optiontype.ToString());

                if (res != null && res.Success)
                {
                    // After a successful order, the refresh runs on the thread pool so the caller
                    // is not blocked. It reloads today's orders as one page of up to 100000 rows
                    // and then the user's account.
                    ThreadPool.QueueUserWorkItem(o =>
                    {
                        this.QueryOrderByCurrentDay(1, 100000, string.Format(" where userid = {0}", ViewModelLocator.Instance.UserID), "desc");//刷新今日下单
                        ViewModelLocator.Instance.UserVM.QueryUserAccount();
                    });
                }

                // Subscribers get the service result whether the order succeeded or failed, and
                // also when the result is null.
                if (this.OnOrderDefeatEvent != null)
                {
                    this.OnOrderDefeatEvent(res);
                }
            }
            catch (Exception exp)
            {
                Common.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, exp);
                if (OnOrderDefeatEvent != null)
                {
                    OnOrderDefeatEvent(new ServiceResult<string>() { Code = -900, Msg = "下单出现异常，请稍后再试" });
                }
            }
        }
        #endregion
        #region History

        public PagingEntity<view_orderlist> HistoryOrderSource
        {
            get
            {
                return _HistoryOrderSource;
            }
            set
            {
                try
                {
                    _HistoryOrderSource = value;
                    this.RaisePropertyChanged("HistoryOrderSource");
                }
                catch (Exception ex)
                {
                    Common.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        /// <summary>
        /// 获取历史下单
        /// </summary>
        /// <param name="where"></param>
        public void QueryOrderByHistory(int page, int pageSize, string where, string orderby = "desc")
        {
            try
            {
                // On success, the service's page is published as-is.
                var result = iService.QueryOrderByHistory(ViewModelLocator.Instance.UserID, page, pageSize, where, orderby);
                if (result.Success)
                {
                    HistoryOrderSource = result.Data;
                }
                else
                {
                    // On failure, an empty page that keeps the requested page and size is
                    // published. An exception instead leaves the previous value in place.
                    HistoryOrderSource = new PagingEntity<view_orderlist>() { PageSize = pageSize, Page = page, DataCount = 0, IResult = null };
                }
            }
            catch (Exception exp)
            {
                Common.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, exp);
            }
        }

        public PagingEntity<view_orderlist> MyCustomerHistoryOrderSource
        {
            get
            {
                return _MyCustomerHistoryOrderSource;
            }
            set
            {
                try
                {
                    _MyCustomerHistoryOrderSource = value;
                    this.RaisePropertyChanged("MyCustomerHistoryOrderSource");
                }
                catch (Exception ex)
                {
                    Common.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        /// <summary>
        /// 获取我的客户历史下单
        /// </summary>
        /// <param name="where"></param>
        public void QueryMyCustomerOrderByHistory(int page, int pageSize, string where, string orderby = "desc")
        {
            try
            {
                // This uses the same history call, with the current user ID and the caller's
                // filter, but the result goes into the customer-history property.
                var result = iService.QueryOrderByHistory(ViewModelLocator.Instance.UserID, page, pageSize, where, orderby);
                if (result.Success)
                {
                    this.MyCustomerHistoryOrderSource = result.Data;
                }
                else
                {
                    MyCustomerHistoryOrderSource = new PagingEntity<view_orderlist>() { PageSize = pageSize, Page = page, DataCount = 0, IResult = null };
                }
            }
            catch (Exception exp)
            {
                Common.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, exp);
            }
        }
        #endregion
        #region Mine

        public PagingEntity<view_mycustomer> MyCustomer
        {
            get
            {
                return _MyCustomer;
            }
            set
            {
                try
                {
                    _MyCustomer = value;
                    this.RaisePropertyChanged("MyCustomer");
                }
                catch (Exception ex)
                {
                    Common.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }
        /// <summary>
        /// 获取我的客户
        /// </summary>
        /// <param name="where"></param>
        public void QueryMyCustomer(string where, int page, int pageSize)
        {
            try
            {
                // Customer listing for the current user. A failed call publishes an empty page
                // with the requested paging.
                var result = iService.QueryMyCustomer(ViewModelLocator.Instance.UserID, where, page, pageSize);
                if (result.Success)
                {
                    this.MyCustomer = result.Data;
                }
                else
                {
                    MyCustomer = new PagingEntity<view_mycustomer>() { PageSize = pageSize, Page = page, DataCount = 0, IResult = null };
                }
            }
            catch (Exception exp)
            {
                Common.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, exp);
            }
        }

        public PagingEntity<view_capital_flow> CapitalFlow
        {
            get
            {
                return _CapitalFlow;
            }
            set
            {
                try
                {
                    _CapitalFlow = value;
                    this.RaisePropertyChanged("CapitalFlow");
                }
                catch (Exception ex)
                {
                    Common.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }
        /// <summary>
        /// 获取本人的资金流水
        /// </summary>
        /// <param name="where"></param>
        public void QueryCaptialFlow(string where, int page, int pageSize)
        {
            try
            {
                // Capital flow for the current user. The caller's where clause and paging pass
                // straight through to the service.
                var result = iService.QueryCapitalFlow(ViewModelLocator.Instance.UserID, where, page, pageSize);
                if (result.Success)
                {
                    CapitalFlow = result.Data;
                }
                else
                {
                    CapitalFlow = new PagingEntity<view_capital_flow>() { PageSize = pageSize, Page = page, DataCount = 0, IResult = null };
                }
            }
            catch (Exception exp)
            {
                Common.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, exp);
            }
        }

        public PagingEntity<view_capital_flow> MyCustomerCapitalFlow
        {
            get
            {
                return _MyCustomerCapitalFlow;
            }
            set
            {
                try
                {
                    _MyCustomerCapitalFlow = value;
                    this.RaisePropertyChanged("MyCustomerCapitalFlow");
                }
                catch (Exception ex)
                {
                    Common.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }
        /// <summary>
        /// 获取我的客户的资金流水
        /// </summary>
        /// <param name="where"></param>
        public void QueryMyCustomerCaptialFlow(string where, int page, int pageSize)
        {
            try
            {
                // Same service call as QueryCaptialFlow, but the result goes into
                // MyCustomerCapitalFlow. Any narrowing to customers comes from the caller's where
                // clause.
                var result = iService.QueryCapitalFlow(ViewModelLocator.Instance.UserID, where, page, pageSize);
                if (result.Success)
                {
                    MyCustomerCapitalFlow = result.Data;
                }
                else
                {
                    MyCustomerCapitalFlow = new PagingEntity<view_capital_flow>() { PageSize = pageSize, Page = page, DataCount = 0, IResult = null };
                }
            }
            catch (Exception exp)
            {
                Common.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, exp);
            }
        }
        #endregion

        /// <summary>
        /// Handler type for OnTimeOutByCurrentDay, which the countdown loop raises on a separate
        /// thread when an open order's time has run out.
        /// </summary>
        public delegate void RefreshData();
        /// <summary>
        /// 下单倒计时
        /// </summary>
        public event RefreshData OnTimeOutByCurrentDay;
    }
}
