/*
 * Runs the application's startup sequence: it reads the cycle and min-line settings, initializes
 * the data center, loads the symbol list, then requests candle data for the first symbol with the
 * first cycle and has the candle view model build its indicator data. Each stage writes a progress
 * message to Tips, which raises change notification for binding. The stages run in order and each
 * one runs only if the previous one succeeded. Init returns true only when every stage succeeds,
 * and otherwise leaves the failing stage's message in Tips.
 */
using Torvavan.Common;
using Torvavan.Service;
using Torvavan.TradeEngine.Model;
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;

namespace Torvavan.ViewModel
{
    public class StartUpViewModel : ViewModelBase
    {
        /// <summary>
        /// Filled from the "Cycle" app setting split on ';'. Init only reads element 0, so at least
        /// one entry is needed.
        /// </summary>
        private string[] KLineCycleConfig;
        private string MinLineConfig;
        private ISymbolService iSymbolService;
        private List<TradeEngine.Model.symbols> symbols;
        private IDataCenter iDataCenter;
        private string tips;
        public string Tips
        {
            get
            {
                return tips;
            }
            set
            {
                this.Set(ref tips, value);
            }
        }
        public StartUpViewModel(IDataCenter iDataCenter, ISymbolService iSymbolService)
        {
            this.iDataCenter = iDataCenter;
            this.iSymbolService = iSymbolService;
        }
        public bool Init()
        {
            try
            {
                // result carries the outcome of the latest stage, and tipMsg is reassigned before
                // each stage that can fail, so the message shown at the end matches the stage that
                // stopped the chain.
                bool result = false;
                string tipMsg = null;
                Tips = "正在加载配置文件...";
                tipMsg = "配置文件加载出错，请检查并稍后重启";
                result = Torvavan.Common.ConfigHelper.TryGetAppsettingValues("Cycle", ';', out KLineCycleConfig);
                // Both settings must be present before the data center is started. A missing
                // "Cycle" setting skips the "Min" lookup entirely.
                if (result)
                {
                    result = Torvavan.Common.ConfigHelper.TryGetAppsettingValue("Min", out MinLineConfig);
                    if (result)
                    {
                        Tips = "正在启动数据中心服务...";
                        iDataCenter.Init();
                        Tips = "正在加载商品列表...";
                        tipMsg = "加载商品数据异常，请检查并稍后重启";
                        // This only succeeds with a non-empty list, which is what makes symbols[0]
                        // below valid.
                        result = TryGetSymbols(out symbols);
                        if (result)
                        {
                            Tips = "正在加载行情数据....";
                            tipMsg = "行情数据加载异常，请检查并稍后重启";
                            Tips = "正在加载默认显示数据....";
                            var index = 0;
                            // The data key is the symbol name, an underscore, then the cycle text.
                            // For example, a symbol named A with first cycle 1 gives "A_1".
                            string symbolName = symbols[index].symbolName + "_" + KLineCycleConfig[index];
                            iDataCenter.GetData<Models.CandleLine>(DataType.Candle, symbolName);
                            // Runs after the default candle request, as the last step before
                            // success is reported.
                            ViewModelLocator.Instance.CandleVM.InitIndData();
                            Tips = "数据初始化成功";
                        }
                    }
                }
                // Config and symbol failures reach here with result false; the data steps inside
                // the innermost branch don't change result.
                if (!result)
                {
                    Tips = tipMsg;
                }
                return result;
            }
            catch (Exception exp)
            {
                // An exception from any stage is logged and Init returns false, but Tips keeps
                // whatever progress message was last set.
                Common.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, exp);
            }
            return false;
        }

        /// <summary>
        /// 获取商品数据
        /// </summary>
        private bool TryGetSymbols(out List<TradeEngine.Model.symbols> value)
        {
            try
            {
                var result = iSymbolService.QuerySymbols();
                // A failed call, null data or an empty list are all treated the same way: value is
                // null and the result is false.
                if (result.Success && result.Data != null && result.Data.Count > 0)
                {
                    value = result.Data;
                    return true;
                }
                else
                {
                    value = null;
                    return false;
                }
            }
            catch (Exception exp)
            {
                Common.Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, exp);
            }
            value = null;
            return false;
        }
    }
}
