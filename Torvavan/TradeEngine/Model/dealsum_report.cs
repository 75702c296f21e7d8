using System;
namespace Torvavan.TradeEngine.Model
{
	/// <summary>
	/// Flat report row for one order. status codes differ from binary_orders.status: here 5 means
	/// closed, while there 3 does.
	/// </summary>
	public  class dealsum_report
	{
		///<summary>
		///报表编号
		///</summary>
		public int dID{ get;set; }

        /// <summary>
        /// 订单编号
        /// </summary>
        public int orderID { get; set; }

		///<summary>
		///品种编号
		///</summary>
		public int optionID{ get;set; }
 
		///<summary>
		///持仓方向     BUY   CALL	    SELL  PUT
		///</summary>
		public string position{ get;set; }
 
		///<summary>
		///投注金额
		///</summary>
		public decimal amount{ get;set; }
 
		///<summary>
		///订单状态    0- 预下单  1-中间态  2-下单成功 3下单失败
		///4-止损平仓 5-平仓完成 9-中间态 6-撤销退款 7-反转退款 8-止损退款
		///</summary>
		public string status{ get;set; }

		///<summary>
		///创建时间
		///</summary>
		public DateTime currentTime{ get;set; }
 
		///<summary>
		///代理商编号
		///</summary>
		public int userID{ get;set; }
 
		///<summary>
		///盈亏状态
		///</summary>
		public decimal profit{ get;set; }
 
		///<summary>
		///专属经纪人编号
		///</summary>
		public int speUserID{ get;set; }
 
		///<summary>
		///专属运营中心编号
		///</summary>
		public int comUserID{ get;set; }
 
		///<summary>
		///标的物编号
		///</summary>
		public int symbolID{ get;set; }
 
		///<summary>
		///标的物名称
		///</summary>
		public string symbolName{ get;set; }
 
		///<summary>
		///标的物期权类型
		///</summary>
		public string type{ get;set; }
 
		///<summary>
		///代理商名称
		///</summary>
		public string name{ get;set; }
 
		///<summary>
		///客户ALLAGENTSID
		///</summary>
		public string clientAllAgentID{ get;set; }
 
		///<summary>
		///手续费
		///</summary>
		public decimal orderServiceFee{ get;set; }
 
		///<summary>
		///转返
		///</summary>
		public decimal transerRebate{ get;set; }
 
		///<summary>
		///交易中心佣金
		///</summary>
		public decimal orderTransactionFee{ get;set; }
        }
}
