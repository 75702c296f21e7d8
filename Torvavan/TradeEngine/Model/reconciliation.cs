using System;
namespace Torvavan.TradeEngine.Model
{
	/// <summary>
	/// Reconciliation row matching an internal orderID with the counterparty's externalID.
	/// </summary>
	public  class reconciliation
	{
        /// <summary>
        ///对账ID
        /// </summary>
        public long id { get; set; }

		///<summary>
		///客户ID
		///</summary>
		public int userID{ get;set; }
 
		///<summary>
		///系统订单ID
		///</summary>
		public int orderID{ get;set; }
 
		///<summary>
		///交易对端ID
		///</summary>
		public string externalID{ get;set; }
 
		///<summary>
		///订单类型
		///</summary>
		public sbyte orderStatus{ get;set; }
 
		///<summary>
		///订单状态
		///</summary>
		public sbyte status{ get;set; }
 
		///<summary>
		///订单时间
		///</summary>
		public DateTime orderDate{ get;set; }
 
		///<summary>
		///成交金额
		///</summary>
		public decimal amount{ get;set; }
        }
}
