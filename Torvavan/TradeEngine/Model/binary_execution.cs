using System; using System.ComponentModel;
namespace Torvavan.TradeEngine.Model
{
	/// <summary>
	/// One fill of a binary-option order. price, amount and balancePre are float, unlike the
	/// decimal amounts on binary_orders.
	/// </summary>
	public  class binary_execution
	{
        /// <summary>
        ///交易历史的ID
        /// </summary>
        public int binaryTrancationID { get; set; }

        ///<summary>
        ///二元期权订单编号
        ///</summary>
        public int binaryOrderID { get; set; }

		///<summary>
		///成交ID
		///</summary>
		public string matchID{ get;set; }
 
		///<summary>
		///成交时间
		///</summary>
		public DateTime time{ get;set; }

		///<summary>
		///成交价格
		///</summary>
		public float price{ get;set; } 
 
		///<summary>
		///成交数量
		///</summary>
		public float amount{ get;set; } 

		///<summary>
		///操作前账户的余额
		///</summary>
		public float balancePre{ get;set; } 

        ///<summary>
        ///账户编号
        ///</summary>
        public int accountID { get; set; } 

        ///<summary>
        ///交易用户编号
        ///</summary>
        public int userID { get; set; }
        }
}
