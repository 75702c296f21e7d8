using System;
using System.Collections.Generic;
using Torvavan.Common;
using Torvavan.Models;
using Torvavan.Models.DBModels;
using Torvavan.Service;
using Torvavan.TradeEngine.Model;
using Torvavan.ViewModel;
using Xunit;

namespace Torvavan.Tests
{
    /// <summary>
    /// Rules of the view models on a data center of their own that the quote feed does not reach,
    /// so only the test's own steps change the data.
    /// </summary>
    [Collection("StubServer")]
    public class ViewModelRulesTests
    {
        static ViewModelRulesTests() { TestSupport.BuildFirstClient(); }

        /// <summary>A symbol service that gives the start one fixed answer.</summary>
        private class SymbolAnswer : ISymbolService
        {
            private readonly ServiceResult<List<symbols>> answer;
            public SymbolAnswer(ServiceResult<List<symbols>> answer) { this.answer = answer; }
            public ServiceResult<List<symbols>> QuerySymbols() { return answer; }
            public ServiceResult<List<risk_group_inc>> QueryAllRiskGroupInc(string symbolId, string userType) { throw new NotSupportedException(); }
            public ServiceResult<List<symbols>> QueryEnableSymbols() { throw new NotSupportedException(); }
            public ServiceResult<List<symbols>> QueryDisplaySymbols() { throw new NotSupportedException(); }
            public void CloseService() { }
        }

        [Fact]
        public void StartUp_FailsWithItsTipWhenNoSymbolsLoad()
        {
            var refused = new ServiceResult<List<symbols>> { Code = 0, Msg = "refused" };
            var empty = new ServiceResult<List<symbols>> { Code = 1, Data = new List<symbols>() };
            foreach (var answer in new[] { refused, empty })
            {
                var startUp = new StartUpViewModel(TestSupport.NewDataCenter(), new SymbolAnswer(answer));
                Assert.False(startUp.Init());
                Assert.Equal("加载商品数据异常，请检查并稍后重启", startUp.Tips);
            }
        }

        [Fact]
        public void CandleViewModel_DayZeroGoesBackToTodaysTrend()
        {
            var vm = new CandleViewModel(TestSupport.NewDataCenter(), new HistoryDataServices());
            vm.SelectedSymbolItem = new symbols { symbolName = "XAUUSD" };
            vm.MinuteTrendCom.Execute(null);
            var today = vm.CandleSource;
            Assert.NotEmpty(today);
            // The trend's own prefetch shares the cache client: the choice is repeated (see J06).
            Assert.True(TestSupport.WaitFor(() =>
            {
                vm.SelectMultiDays = 2;
                return vm.CandleSource != null && vm.CandleSource != today;
            }));
            vm.SelectMultiDays = 0;
            Assert.True(TestSupport.WaitFor(() => vm.CandleSource == today));
        }
    }
}
