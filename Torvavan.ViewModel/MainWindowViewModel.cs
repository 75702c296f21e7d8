/*
 * Holds the main window's user info, order list and trade mode choices as plain properties. It is
 * not an observable object, so assignments after construction raise no change notifications. The
 * constructor fills a local demo user and three trade modes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Torvavan.Common;
using Torvavan.Models;
using GalaSoft.MvvmLight.Command;

namespace Torvavan.ViewModel
{
    public class MainWindowViewModel
    {
        UserInfo userinfo;
        ObservableCollection<OrderTrade> orderinfo;
        /// <summary>
        /// 用户信息
        /// </summary>
        public UserInfo UserInfos
        {
            get
            {
                return userinfo;
            }

            set
            {
                userinfo = value;

            }
        }
        /// <summary>
        /// 委托订单信息
        /// </summary>
        public ObservableCollection<OrderTrade> OderTradeInfo
        {
            get
            {
                return orderinfo;
            }

            set
            {
                orderinfo = value;
            }
        }
        /// <summary>
        /// 交易成交模式
        /// </summary>
        public List<TradeMode> TradeModes { get; set; }
        public MainWindowViewModel()
        {
            InitDemoUser();
            InitTradeModes();
        }
        /// <summary>
        /// Local demo account with a fixed balance of 10000; the whole UserInfo object is replaced
        /// on each call.
        /// </summary>
        private void InitDemoUser()
        {
            userinfo = new UserInfo();
            userinfo.UserName = "本地用户1";
            userinfo.UserBalance = 10000;
            userinfo.UserState = "标准";
        }
        /// <summary>
        /// Appends to any existing list, so each call adds three more entries; only the constructor
        /// calls it here.
        /// </summary>
        private void InitTradeModes()
        {
            try
            {
                if (TradeModes == null)
                {
                    TradeModes = new List<TradeMode>();
                }
                TradeModes.Add(new TradeMode { Methods = TradeMethods.Standard, Caption = "标准成交" });
                TradeModes.Add(new TradeMode { Methods = TradeMethods.Click, Caption = "单击成交" });
                TradeModes.Add(new TradeMode { Methods = TradeMethods.DoubleClick, Caption = "双击成交" });
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        public ICommand WinZoomBtnCommand
        {
            get
            {
                return new RelayCommand<string>
                (
                    param =>
                    {
                        

                    }

                );
            }
            
        }
    }
}
