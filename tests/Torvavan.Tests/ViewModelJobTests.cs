/*
 * Drives the client's view models end to end against the stub server in one shared session. The
 * fixture starts the program, logs in first with a wrong and then with the right password while
 * recording each login result, and builds the quotation view model. Every test reaches the view
 * models through the singleton ViewModelLocator.Instance, so all of them share its state: the
 * logged-in user, the selected symbol and cycle, and the order lists. ByNameOrderer therefore runs
 * the tests in ordinal name order, from J01 to J14 and then J99, which closes the services. Many
 * checks poll with TestSupport.WaitFor because background loads, ticks and pushes arrive while the
 * test runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Torvavan.Common;
using Torvavan.Models;
using Torvavan.Models.DBModels;
using Torvavan.TradeEngine.Model;
using Torvavan.ViewModel;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace Torvavan.Tests
{
    /// <summary>
    /// Runs the program's start and its login once, as App and WinLogin do, against the stub server.
    /// </summary>
    public class ViewModelJobFixture
    {
        /// <summary>
        /// The stub account's credentials. J12 changes Password and then sets it back, because J13
        /// still uses it afterwards.
        /// </summary>
        public const string Phone = "13800000001";
        public const string Password = "agent001";
        /// <summary>
        /// Keeps Init's result so that J01 can assert it after the start has already run.
        /// </summary>
        public readonly bool Started;
        /// <summary>
        /// J02 reads index 0 as the wrong-password result and index 1 as the right one.
        /// </summary>
        public readonly List<ServiceResult<user>> Logins = new List<ServiceResult<user>>();

        public ViewModelJobFixture()
        {
            TestSupport.BuildFirstClient();
            Started = ViewModelLocator.Instance.StartUpVM.Init();
            var userVM = ViewModelLocator.Instance.UserVM;
            // Subscribes before either Login so that both results are recorded.
            userVM.OnLoginEvent += r => Logins.Add(r);
            // Tries the wrong password first so that the session ends logged in with the right
            // one.
            userVM.Login(Phone, "wrong-password");
            userVM.Login(Phone, Password);
            // The main window's quote board builds the quotation view model, which opens the feed.
            var quotations = ViewModelLocator.Instance.QuotationVM;
        }
    }

    /// <summary>Runs the job tests in the order of their names: start and login first, closing last.</summary>
    public class ByNameOrderer : ITestCaseOrderer
    {
        /// <summary>
        /// The TestCaseOrderer attribute names this type by its full name and its assembly, so
        /// renaming the class or the namespace must be matched there.
        /// </summary>
        public IEnumerable<T> OrderTestCases<T>(IEnumerable<T> testCases) where T : ITestCase
        {
            // Ordinal comparison keeps the zero-padded prefixes in numeric order: "J09" sorts
            // before "J10", and "J99" sorts after "J14".
            return testCases.OrderBy(t => t.TestMethod.Method.Name, StringComparer.Ordinal);
        }
    }

    /// <summary>
    /// The jobs of the client below its views, driven through ViewModelLocator.Instance as the views
    /// reach it, against the stub server.
    /// </summary>
    [Collection("StubServer")]
    [TestCaseOrderer("Torvavan.Tests.ByNameOrderer", "Torvavan.Tests")]
    public class ViewModelJobTests : IClassFixture<ViewModelJobFixture>
    {
        /// <summary>
        /// xUnit builds one fixture for the whole class, so every test sees the same start and
        /// login results.
        /// </summary>
        private readonly ViewModelJobFixture fx;
        private static ViewModelLocator L { get { return ViewModelLocator.Instance; } }

        public ViewModelJobTests(ViewModelJobFixture fx) { this.fx = fx; }

        /// <summary>
        /// Builds the filter from the current user ID at each use, so the login must have happened
        /// first; for user 7 it gives "where userid = 7".
        /// </summary>
        private static string Where { get { return string.Format("where userid = {0}", L.UserID); } }
        /// <summary>
        /// Matches rows whose direct agent is the current user but leaves out that user's own row;
        /// for user 7 it gives "where directAgentID = 7 and userid != 7".
        /// </summary>
        private static string CustomersWhere { get { return string.Format("where directAgentID = {0} and userid != {0}", L.UserID); } }

        /// <summary>Selects the first displayed symbol and its first cycle, as TradeUC and the chart do.</summary>
        private static risk_group_inc SelectSymbolAndCycle()
        {
            var symbol = L.SymbolVM.LocationDisplaySymbolSource.First();
            // The risk-group query fills LocationRiskGroupIncSource, so it must run before the
            // cycle is read. First throws if the display list or the groups come back empty.
            L.SymbolVM.QueryRiskGroupInc(symbol.symbolID.ToString(), L.UserVM.User.type.ToString());
            // Sets the symbol on CandleVM before the cycle, in the same order the views use.
            L.CandleVM.SelectedSymbolItem = symbol;
            var cycle = L.SymbolVM.LocationRiskGroupIncSource.First();
            L.CandleVM.SelectedCycleItem = cycle;
            return cycle;
        }

        [Fact]
        public void J01_StartLoadsSettingsSymbolsAndDefaultData()
        {
            Assert.True(fx.Started);
            Assert.Equal("数据初始化成功", L.StartUpVM.Tips);
            Assert.Equal(TradeMethods.Standard, L.TradeMethodVM.SelectedTradeMode.Methods);
        }

        [Fact]
        public void J02_LoginRefusesAWrongPasswordWithAMessageAndTakesTheRightOne()
        {
            Assert.False(fx.Logins[0].Success);
            Assert.False(string.IsNullOrEmpty(fx.Logins[0].Msg));
            Assert.True(fx.Logins[1].Success);
            Assert.Equal(L.UserVM.User.userID.ToString(), L.UserID);
        }

        [Fact]
        public void J03_QuoteBoardListsTheDisplayedSymbols()
        {
            var codes = L.SymbolVM.LocationDisplaySymbolSource.Select(s => s.symbolName).ToList();
            Assert.NotEmpty(codes);
            // The board rows must keep the display list's order, with each StockCode matched
            // against a symbolName.
            Assert.Equal(codes, L.QuotationVM.Quotations.Select(q => q.StockCode).ToList());
        }

        [Fact]
        public void J04_RiskGroupsOfASymbolForTheUserType()
        {
            var symbol = L.SymbolVM.LocationDisplaySymbolSource.First();
            // The start's background load may be making the cache client's first call now; under
            // Mono a concurrent first call fails once, so the selection is repeated as a user would.
            Assert.True(TestSupport.WaitFor(() =>
            {
                L.SymbolVM.QueryRiskGroupInc(symbol.symbolID.ToString(), L.UserVM.User.type.ToString());
                return L.SymbolVM.LocationRiskGroupIncSource != null;
            }));
            Assert.NotEmpty(L.SymbolVM.LocationRiskGroupIncSource);
            // Every returned group must belong to the selected symbol.
            Assert.All(L.SymbolVM.LocationRiskGroupIncSource, r => Assert.Equal(symbol.symbolID, r.symbolID));
        }

        [Fact]
        public void J05_CandlesOfASymbolAndCycleFollowTheTicks()
        {
            SelectSymbolAndCycle();
            Assert.True(TestSupport.WaitFor(() => L.CandleVM.CandleSource != null && L.CandleVM.CandleSource.Count > 0));
            var before = L.CandleVM.CandleSource;
            // Checks that each bar obeys the candle rule: with open 10 and close 12, a low of 9
            // and a high of 13 pass, but a high of 11 fails.
            Assert.All(before, b => Assert.True(b.Low <= Math.Min(b.Open, b.Close) && b.High >= Math.Max(b.Open, b.Close)));
            int count = before.Count;
            // Count and last close are taken before waiting so that an updated last bar can be
            // told from an unchanged one.
            double lastClose = before[count - 1].Close;
            // A tick of the symbol updates the last bar or appends one; the chart gets a new line.
            Assert.True(TestSupport.WaitFor(() => L.CandleVM.CandleSource != before));
            // Passes either when a bar has been appended or when the bar at the old last index has
            // a new close.
            Assert.True(TestSupport.WaitFor(() => L.CandleVM.CandleSource.Count > count || L.CandleVM.CandleSource[count - 1].Close != lastClose));
        }

        [Fact]
        public void J06_MinuteTrendOfTodayAndOfSeveralDays()
        {
            SelectSymbolAndCycle();
            // The source is read right after Execute, so the command fills today's trend before it
            // returns.
            L.CandleVM.MinuteTrendCom.Execute(null);
            var today = L.CandleVM.CandleSource;
            Assert.NotEmpty(today);
            // The trend's own prefetch shares the cache client (see J04): the choice is repeated.
            Assert.True(TestSupport.WaitFor(() =>
            {
                L.CandleVM.SelectMultiDays = 2;
                return L.CandleVM.CandleSource != null;
            }));
            Assert.NotSame(today, L.CandleVM.CandleSource);
            // A two-day trend must start before today.
            Assert.True(L.CandleVM.CandleSource.First().Time < DateTime.Today);
            // Switching back to 0 restores today's trend for the tests that follow.
            L.CandleVM.SelectMultiDays = 0;
        }

        [Fact]
        public void J07_PlaceOrderThenTodaysOrdersAndTheAccountChange()
        {
            // Waits for the account, which may still be loading after the login.
            Assert.True(TestSupport.WaitFor(() => L.UserVM.UserAccount != null));
            decimal balance = L.UserVM.UserAccount.balance;
            // Page 1 with a page size of 100000 lets the count cover all of today's orders.
            L.UserCenterVM.QueryOrderByCurrentDay(1, 100000, " " + Where);
            int orders = L.UserCenterVM.LocationBinaryOrderSource.Count;

            var cycle = SelectSymbolAndCycle();
            // Sets TradeMoney to the selected cycle's minPos.
            L.TradeMethodVM.TradeMoney = Convert.ToInt32(cycle.minPos);
            var row = L.QuotationVM.Quotations.First(q => q.StockCode == L.CandleVM.SelectedSymbolItem.symbolName);
            // Sets a new QuotationModel copied from the board row as the selected quotation,
            // carrying its price, code and name.
            L.QuotationVM.SelectedQuotation = new QuotationModel() { CurrentPrice = row.CurrentPrice, StockCode = row.StockCode, StockName = row.StockName };
            ServiceResult<string> result = null;
            ServiceFeedBackEventArgs pushed = null;
            UserCenterViewModel.OrderDefeat handler = r => result = r;
            EventHandler feedBack = (s, e) => pushed = (ServiceFeedBackEventArgs)e;
            L.UserCenterVM.OnOrderDefeatEvent += handler;
            L.UserVM.OnServiceFeedBack += feedBack;
            // result is read right after this call without waiting, so the defeat event must fire
            // during PlaceOrder. The handler is removed straight afterwards.
            L.UserCenterVM.PlaceOrder(1);
            L.UserCenterVM.OnOrderDefeatEvent -= handler;

            // On failure, the result's Msg becomes the assertion message.
            Assert.True(result.Success, result.Msg);
            // The server pushes the new order through the duplex channel.
            Assert.True(TestSupport.WaitFor(() => pushed != null));
            L.UserVM.OnServiceFeedBack -= feedBack;
            Assert.True(pushed.Msg.Success);
            Assert.True(TestSupport.WaitFor(() => L.UserCenterVM.LocationBinaryOrderSource.Count > orders));
            Assert.True(TestSupport.WaitFor(() => L.UserVM.UserAccount.balance != balance));
            // The open order gets its countdown from the timer that today's orders start.
            Assert.True(TestSupport.WaitFor(() => L.UserCenterVM.LocationBinaryOrderSource.Any(o => o.status == "open" && o.CountDown != null)));
        }

        [Fact]
        public void J08_OrderHistoryOwnAndCustomers()
        {
            L.UserCenterVM.QueryOrderByHistory(1, 10, Where);
            Assert.True(L.UserCenterVM.HistoryOrderSource.DataCount > 0);
            // Every history row must belong to the logged-in user.
            Assert.All(L.UserCenterVM.HistoryOrderSource.IResult, o => Assert.Equal(L.UserVM.User.userID, o.userID));
            L.UserCenterVM.QueryMyCustomerOrderByHistory(1, 10, CustomersWhere);
            // For customers, only the arrival of a result list is checked, not its size.
            Assert.NotNull(L.UserCenterVM.MyCustomerHistoryOrderSource.IResult);
        }

        [Fact]
        public void J09_CapitalFlowOwnAndCustomers()
        {
            // The capital-flow queries take the filter first and the page after it, unlike the
            // order queries.
            L.UserCenterVM.QueryCaptialFlow(Where, 1, 10);
            Assert.True(L.UserCenterVM.CapitalFlow.DataCount > 0);
            L.UserCenterVM.QueryMyCustomerCaptialFlow(CustomersWhere, 1, 10);
            Assert.NotNull(L.UserCenterVM.MyCustomerCapitalFlow.IResult);
        }

        [Fact]
        public void J10_MyCustomers()
        {
            L.UserCenterVM.QueryMyCustomer(CustomersWhere, 1, 10);
            Assert.True(L.UserCenterVM.MyCustomer.DataCount > 0);
        }

        [Fact]
        public void J11_UserAndBankInformation()
        {
            L.UserVM.QueryUserInfo();
            Assert.Equal(L.UserVM.User.userID, L.UserVM.UserAccount.userID);
            Assert.Equal(L.UserVM.User.userID, L.UserVM.UserBankInfo.userID);
            // The first entry of UserType must have the key -1.
            Assert.Equal(-1, L.UserVM.UserType[0].Key);
        }

        [Fact]
        public void J12_ChangePassword()
        {
            string msg = null;
            // A wrong old password fails and returns its reason through msg.
            Assert.False(L.UserVM.ModifyPassword("not-the-password", "654321", ref msg));
            Assert.False(string.IsNullOrEmpty(msg));
            Assert.True(L.UserVM.ModifyPassword(ViewModelJobFixture.Password, "654321", ref msg));
            // Restores the password so that J13 can still use Password.
            Assert.True(L.UserVM.ModifyPassword("654321", ViewModelJobFixture.Password, ref msg));
        }

        [Fact]
        public void J13_PayAndWithdrawUrlsAndTheWithdrawableAmount()
        {
            // The stub's billing stand-in answers unpaid: an empty URL (null would mean no answer).
            Assert.Equal("", L.UserVM.QueryPayUrl("100", 1, "3"));
            Assert.Equal("", L.UserVM.QueryWithdrawURL(ViewModelJobFixture.Password, "10"));
            L.UserVM.QueryUserAccount();
            // After a fresh account query, the withdrawable amount must equal the balance.
            Assert.Equal(L.UserVM.UserAccount.balance, L.UserVM.Withdraw);
        }

        [Fact]
        public void J14_Notices()
        {
            L.UserVM.QueryArticals();
            Assert.True(L.UserVM.Articals.DataCount > 0);
            Assert.All(L.UserVM.Articals.IResult, a => Assert.Equal(L.UserVM.User.userID, a.userID));
        }

        [Fact]
        public void J99_CloseServices()
        {
            // QuerySymbol answers while the services are open and returns null once they are
            // closed, so this test must run last; its J99 name ensures that.
            Assert.NotNull(L.SymbolVM.QuerySymbol());
            L.UserVM.CloseServices();
            Assert.Null(L.SymbolVM.QuerySymbol());
        }
    }
}
