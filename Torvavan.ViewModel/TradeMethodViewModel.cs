/*
 * Supplies the list of order-placement modes, the selected mode and the order amount for the view.
 * The constructor runs InitTradeMethod, which ends by filling TradeModes through InitTradeModes
 * with Standard, Click and DoubleClick in that order, and then selects Standard.
 */
using Torvavan.Common;
using Torvavan.Models;
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;

namespace Torvavan.ViewModel
{
    public class TradeMethodViewModel : ViewModelBase
    {
        public TradeMethodViewModel()
        {
            InitTradeMethod();
        }

        public List<TradeMode> TradeModes { get; set; }

        private void InitTradeMethod()
        {
            if (TradeModes == null) { TradeModes = new List<TradeMode>(); }
            try
            {
                string[] entries = ConfigurationManager.AppSettings["TradeMethod"].Trim().Split(new char[] { ';' });
                foreach (var item in entries)
                {
                    var parts = item.Split(new char[] { ':' });
                    if (parts != null && parts.Length > 1)
                    {
                        TradeModes.Add(new TradeMode() { Methods = (TradeMethods)Enum.Parse(typeof(TradeMethods), parts[0]), Caption = parts[1] });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }

            TradeModes = new List<TradeMode>();
            // InitTradeModes fills the new list with the three fixed modes. The selection below
            // depends on Standard being added first.
            InitTradeModes();
            // Standard is the mode in use until the view selects another.
            SelectedTradeMode = TradeModes[0];
        }

        private int tradeMoney;
        /// <summary>
        /// Every assignment raises PropertyChanged, even when the value is unchanged.
        /// </summary>
        public int TradeMoney
        {
            get
            {
                return tradeMoney;
            }
            set
            {
                try
                {
                    tradeMoney = value;
                    RaisePropertyChanged("TradeMoney");
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        /// <summary>
        /// A plain auto-property that raises no PropertyChanged, so a bound view is not told about
        /// changes made in code.
        /// </summary>
        public TradeMode SelectedTradeMode { get; set; }

        /// <summary>
        /// 初始化交易方式
        /// </summary>
        private void InitTradeModes()
        {
            try
            {
                // This guard lets InitTradeModes run on its own; when it is called from
                // InitTradeMethod, the list already exists.
                if (TradeModes == null) { TradeModes = new List<TradeMode>(); }
                TradeModes.Add(new TradeMode() { Methods = TradeMethods.Standard, Caption = "标准成交" });
                TradeModes.Add(new TradeMode() { Methods = TradeMethods.Click, Caption = "单击成交" });
                TradeModes.Add(new TradeMode() { Methods = TradeMethods.DoubleClick, Caption = "双击成交" });
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
