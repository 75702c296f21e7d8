using System; using System.ComponentModel;
namespace Torvavan.TradeEngine.Model
{
	/// <summary>
	/// Order limits for a time window given as text in beginTime and endTime.
	/// </summary>
	public  class trade_risk_option
	{
        ///<summary>
        ///期领取条件编号
        ///</summary>
		public int id{ get;set; }
 
		///<summary>
		///最大订单购买金额
		///</summary>
		public decimal margin{ get;set; }
 
		///<summary>
		///每个账户每预计每日购入最大订单金额
		///</summary>
		public decimal range{ get;set; }
 
		///<summary>
		///费率生效时间
		///</summary>
		public string beginTime{ get;set; }
 
		///<summary>
		///费率结束时间
		///</summary>
		public string endTime{ get;set; }
        }
}
