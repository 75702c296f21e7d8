using System;

namespace Torvavan.TradeEngine.Model
{
    /// <summary>
    /// Row shown in the open-orders list. It combines order fields with values computed for
    /// display.
    /// </summary>
    public class view_orderlist
    {
        /// <summary>
        ///倒计时
        /// </summary>
        public string CountDown { get; set; }
        /// <summary>
        /// 倒计时百分比
        /// </summary>
        public double CountDownPercent
        {
            get;set;
        }

        /// <summary>
        ///二元期权订单编号
        /// </summary>
        public int binaryOrderID { get; set; }
        /// <summary>
        /// 标的物名字
        /// </summary>
        public string symbolName { get; set; }
        /// <summary>
        /// 期权类型
        /// </summary>
        public string type { get; set; }

        ///<summary>
        ///投资金额
        ///</summary>
        public decimal amount { get; set; }

        ///<summary>
        ///赔付额
        ///</summary>
        public decimal payout { get; set; }

        ///<summary>
        ///持仓方向     BUY   CALL	    SELL  PUT
        ///</summary>
        public string position { get; set; }

        ///<summary>
        ///平仓单价
        ///</summary>
        public decimal currentRate { get; set; }

        ///<summary>
        ///买入单价
        ///</summary>
        public decimal originalRate { get; set; }

        ///<summary>
        ///下单时间
        ///</summary>
        public DateTime openTime { get; set; }

        /// <summary>
        /// 结算时间
        /// </summary>
        public DateTime currentTime { get; set; }

        /// <summary>
        /// A third time field, separate from openTime and currentTime.
        /// </summary>
        public DateTime time { get; set; }
        ///<summary>
        ///盈利额
        ///</summary>
        public decimal profit { get; set; }

        ///<summary>
        ///用户编号
        ///</summary>
        public int userID { get; set; }

        ///<summary>
        ///订单状态   0 无持仓  1 持仓中  2  中间态  3 平仓完成  4 订单取消
        ///</summary>
        public string status { get; set; }

        /// <summary>
        /// Null when no potential gain has been computed.
        /// </summary>
        public decimal? potentialGains { get; set; }

        public int symbolID { get; set; }

        //全局母商代理ID
        public int directAgentID { get; set; }

        //全局标的物名字
        public string name { get; set; }

    }
}
