using System;
namespace Torvavan.TradeEngine.Model
{
	/// <summary>
	/// One binary-option order. status is a string code, so comparisons must use the text digits
	/// "0" to "4", not numbers.
	/// </summary>
	public  class binary_orders
	{
		/// <summary>
		///二元期权订单编号
		///</summary>
		public int binaryOrderID{ get;set; }
 
		///<summary>
		///二元期权ID
		///</summary>
		public int optionID{ get;set; }
 
		///<summary>
		///账户编号
		///</summary>
		public int accountID{ get;set; }
 
		///<summary>
		///订单原始匹配ID
		///</summary>
		public string matchID{ get;set; }

		///<summary>
		///订单提交时间
		///</summary>
		public DateTime openTime{ get;set; }
 
		///<summary>
		///建仓标的物单价
		///</summary>
		public decimal originalRate{ get;set; }

		///<summary>
		///平仓标的物单价
		///</summary>
		public decimal currentRate{ get;set; }
 
		///<summary>
		///持仓方向     BUY   CALL	    SELL  PUT
		///</summary>
		public string position{ get;set; }
 
		///<summary>
		///下单数量
		///</summary>
		public decimal amount{ get;set; }
 
		///<summary>
		///订单状态   0 无持仓  1 持仓中  2  中间态  3 平仓完成  4 订单取消
		///</summary>
		public string status{ get;set; }

		///<summary>
		///平仓时间
		///</summary>
		public DateTime currentTime{ get;set; }
 
		///<summary>
		///赔付金额
		///</summary>
		public decimal payout{ get;set; }
 
		///<summary>
		///用户编号
		///</summary>
		public int userID{ get;set; }
 
		///<summary>
		///订单盈亏状态
		///</summary>
		public decimal profit{ get;set; }

        /// <summary>
        /// 专属经纪人
        /// </summary>
        public int speUserID { get; set; }

        /// <summary>
        /// 专属运营中心编号
        /// </summary>
        public int comUserID { get; set; }

        /// <summary>
        /// 会员编号
        /// </summary>
        public int agentMemberUserId { get; set; }
        ///<summary>
        ///抽水
        ///</summary>
        public decimal takeOut { get; set; }
        /// <summary>
        /// 手续费
        /// </summary>
        public decimal commissionCharge { get; set; }

        /// <summary>
        /// 最早的代理 返佣
        /// </summary>
        public decimal orgAgentCharge { get; set; }

        /// <summary>
        /// 直属代理的返佣
        /// </summary>
        public decimal agentCharge { get; set; }

        /// <summary>
        /// 最后的
        /// </summary>
        public decimal mAgentCharge { get; set; }
        }
}
