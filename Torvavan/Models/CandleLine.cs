/*
 * Data holders for the chart and trading screens, with no logic beyond bulk adding. CandleLine is
 * an observable list of CandlePoint bars, so a bound view is notified as bars arrive. The other
 * classes are plain property bags: a popup bar with its previous close, an order summary, a trade
 * mode caption, a trading time window with a query flag, and user details.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Torvavan.Models
{
    public class CandleLine : ObservableCollection<CandlePoint>
    {
        /// <summary>
        /// Adds items one at a time through the base Add, so each bar raises its own change
        /// notification in enumeration order rather than one batch event.
        /// </summary>
        public void Add(IEnumerable<CandlePoint> list)
        {
            foreach (var c in list)
                Add(c);
        }

        /// <summary>
        /// The argument is an IEnumerable&lt;CandlePoint&gt;, so this call goes to the bulk Add
        /// overload. It copies the current items into the new collection, and later changes to the
        /// source list are not tracked.
        /// </summary>
        public CandleLine(ObservableCollection<CandlePoint> list)
        {
            Add(list);
        }

        public CandleLine()
        {
        }
    }

    public class CandlePoint
    {
        public double Open { get; set; }
        public double Close { get; set; }

        /// <summary>
        /// 最高价
        /// </summary>
        public double High { get; set; }

        /// <summary>
        /// 最低价
        /// </summary>
        public double Low { get; set; }

        /// <summary>
        /// 均价
        /// </summary>
        public double Average { get; set; }

        /// <summary>
        /// 涨跌额
        /// </summary>
        public double ChangeValue { get; set; }

        /// <summary>
        /// 涨跌幅
        /// </summary>
        public double ChangeRatio { get; set; }

        /// <summary>
        /// 成交量
        /// </summary>
        public double Volume { get; set; }

        /// <summary>
        /// 显示的时间
        /// </summary>
        public int Timestamp { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public DateTime Time { get; set; }

        /// <summary>
        /// X轴显示坐标
        /// </summary>
        public int XSerial { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        public double Price { get; set; }
    }

    public class PopKLineModel
    {
        /// <summary>
        /// Holds a single CandlePoint, not a collection.
        /// </summary>
        public CandlePoint CandlePoints { get; set; }
        public double LastClosePrice { get; set; }
    }

    public class OrderTrade
    {
        public string StockName { get; set; }

        public string StockCode { get; set; }

        public int StockCycle { get; set; }

        public double OrderMoney { get; set; }

        public double OrderPrice { get; set; }

        public double Profit { get; set; }

        public double YieldRatio { get; set; }
    }

    public class TradeMode
    {
        public TradeMethods Methods { get; set; }

        public string Caption { get; set; }
    }

    /// <summary>
    /// 交易时间类
    /// </summary>
    public class TradeTime
    {
        public string StockCode { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }

        /// <summary>
        /// Plain backing field, and the property adds no logic around it.
        /// </summary>
        private bool isAllowToQuery;
        /// <summary>
        /// 不交易期间是否可以查询
        /// </summary>
        public bool IsAllowToQuery 
        {
            get { return isAllowToQuery; } 
            set { isAllowToQuery = value; } 
        }
    }

    public class UserInfo
    {
        public string UserID { get; set; }
        public string UserState { get; set; }
        public string Password { get; set; }
        public string UserName { get; set; }
        public double UserBalance { get; set; }
        public string Email { get; set; }
        public DateTime RegistTime { get; set; }
        public string InvitNumber { get; set; }
        public string AccountURL { get; set; }
    }
}
