/*
 * Runs the client's service classes against a running stub trading server as one seeded customer.
 * It covers login, symbol and risk-group queries and daily history bars. It also covers an order
 * with its pushed feedback, paged capital flow, and quote ticks over the WebSocket. Most checks
 * compare answers with one another, such as order, subsets, counts and balance changes, rather
 * than with fixed values. Sharing one xUnit collection keeps these cases from running beside each
 * other.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Threading;
using Torvavan.Common;
using Torvavan.Service;
using Torvavan.Service.HistoryDataServiceRef;
using Xunit;

namespace Torvavan.Tests
{
    /// <summary>
    /// The client's own service classes (002) against the stub trading server (stubs/TradeServer),
    /// as customer 13800000002 of the seed data.
    /// </summary>
    [Collection("StubServer")]
    public class StubServerTests
    {
        /// <summary>
        /// Builds the throwaway client before any service class here creates its own.
        /// </summary>
        static StubServerTests() { TestSupport.BuildFirstClient(); }

        /// <summary>
        /// UserId is a string because the service methods take it as one.
        /// </summary>
        private const string Phone = "13800000002", Password = "trade002", UserId = "2";

        // UserServices.CloseService waits out the close timeout under Mono, so the tests log out
        // and leave the duplex client to the process end.

        [Fact]
        public void UserServices_LoginChecksThePasswordAndPaymentIsNotOffered()
        {
            var us = new UserServices();
            var wrong = us.Login(Phone, "wrong1");
            // The failed login comes first, so the successful one shows a wrong password did not
            // lock the account.
            var right = us.Login(Phone, Password);
            // Against the stub, the payment URL for the logged-in user comes back empty.
            string payUrl = us.QueryPayUrl(UserId, "100", 1, "1");
            us.Logout(UserId);

            Assert.False(wrong.Success);
            Assert.False(string.IsNullOrEmpty(wrong.Msg));
            Assert.True(right.Success);
            Assert.Equal(2, right.Data.userID);
            Assert.True(string.IsNullOrEmpty(payUrl));
        }

        [Fact]
        public void SymbolService_DisplayedSymbolsAndTheirRiskGroupsForAUserType()
        {
            var ss = new SymbolService();
            var all = ss.QuerySymbols().Data;
            var shown = ss.QueryDisplaySymbols().Data;
            var groups = ss.QueryAllRiskGroupInc(shown[0].symbolID.ToString(), "1").Data;
            ss.CloseService();

            // Assert.Equal on the sequences also checks order: the displayed list is the isDisplay
            // subset in the same order.
            Assert.Equal(all.Where(s => s.isDisplay).Select(s => s.symbolName), shown.Select(s => s.symbolName));
            Assert.True(shown.Count < all.Count);
            Assert.NotEmpty(groups);
            // Every risk group's optionType must appear after a ':' in App.config's optionType,
            // that is, as the value of one of its pairs.
            Assert.All(groups, g => Assert.Contains(":" + g.optionType, ConfigurationManager.AppSettings["optionType"]));
        }

        [Fact]
        public void HistoryDataServices_DailyBarsOfASymbolInTimeOrder()
        {
            var hs = new HistoryDataServices();
            var bars = hs.RequestHistory("XAUUSD", 1, 30, Periodicity.Daily);

            Assert.True(hs.GetLastClosePrice("XAUUSD") > 0);
            Assert.True(bars.Count >= 20);
            for (int i = 1; i < bars.Count; i++)
            {
                // Each bar after the first must be later than the one before and its High and Low
                // must bracket its Open and Close.
                Assert.True(bars[i].Time > bars[i - 1].Time);
                Assert.True(bars[i].High >= Math.Max(bars[i].Open, bars[i].Close) && bars[i].Low <= Math.Min(bars[i].Open, bars[i].Close));
            }
        }

        [Fact]
        public void PlaceOrderService_RefusesAnOrderAboveTheBalanceAndTellsTheUserOfAPlacedOne()
        {
            var us = new UserServices();
            string pushed = null;
            // Keeps the last JSON pushed to this client, which arrives apart from the call's own
            // answer.
            us.OnServiceFeedBack += (msg, json) => pushed = json;
            Assert.True(us.Login(Phone, Password).Success);
            var account = us.queryUserAccountInfo(UserId).Data;
            var po = new PlaceOrderService();

            Assert.True(account.balance < 5000);
            // The balance is below 5000, so the first order must be refused; the 10 order must
            // succeed and lower the balance by exactly 10.
            var tooMuch = po.OrderTrade(2, account.accountID, 1, 5000, 1980.5m, 1, "60S");
            var placed = po.OrderTrade(2, account.accountID, -1, 10, 1980.5m, 1, "60S");
            // The push is asynchronous, so it is polled for up to the default 20 seconds.
            bool told = TestSupport.WaitFor(() => pushed != null);
            decimal after = us.queryUserAccountInfo(UserId).Data.balance;
            po.CloseService();
            us.Logout(UserId);

            Assert.False(tooMuch.Success);
            Assert.False(string.IsNullOrEmpty(tooMuch.Msg));
            Assert.True(placed.Success, placed.Msg);
            Assert.Equal(account.balance - 10, after);
            Assert.True(told);
            Assert.True(ServiceResultParsing.Convert<object>(pushed).Success);
        }

        [Fact]
        public void UserCenterService_CapitalFlowRunsTheWhereTextAndPages()
        {
            var uc = new UserCenterService();
            // The where text is sent as written; page 1 with size 2 must return two rows even
            // though at least three match.
            var page = uc.QueryCapitalFlow(UserId, "where userid = 2 and type=3", 1, 2).Data;
            uc.CloseService();

            Assert.True(page.DataCount >= 3);
            Assert.Equal(2, page.IResult.Count);
            Assert.All(page.IResult, f => { Assert.Equal(2, f.userID); Assert.Equal("3", f.type); });
        }

        [Fact]
        public void InstantQuotesService_PushesTicksOfTheDisplayedSymbols()
        {
            // The displayed symbols are fetched first so the received tick can be checked against
            // them.
            var shown = new SymbolService().QueryDisplaySymbols().Data.Select(s => s.symbolName).ToList();
            var qs = new InstantQuotesService();
            SocketResult tick = null;
            qs.MessageReceived += (s, r) => tick = r;
            qs.Init();
            // Init opens the feed; the handler keeps the latest tick, and any one tick is enough.
            bool got = TestSupport.WaitFor(() => tick != null);
            qs.CloseWebSocket();

            Assert.True(got);
            Assert.Contains(tick.SymbolName, shown);
            Assert.True(tick.CurrentPrice > 0);
        }
    }
}
