using System; using System.ComponentModel;
namespace Torvavan.TradeEngine.Model
{
	/// <summary>
	/// Payout for a time window. A Tomorrow flag marks a time that falls on the next day, so a
	/// 22:00 to 02:00 window sets endTomorrow.
	/// </summary>
	public  class symbol_payout
	{
		///<summary>
		///赔率
		///</summary>
		public decimal payout{ get;set; }
 
		///<summary>
		///标的物赔率时间段开始 时间是否跨天
		///</summary>
		public bool startTomorrow{ get;set; }
 
		///<summary>
		///赔率时间段开始  时间 如 10：00
		///</summary>
		public string startTime{ get;set; }
 
		///<summary>
		///标的物赔率时间段结束  时间是否跨天
		///</summary>
		public bool endTomorrow{ get;set; }
 
		///<summary>
		///赔率时间段结束  时间 如 10：00
		///</summary>
		public string endTime{ get;set; }
 
		///<summary>
		///标的物风控IDB
		///</summary>
		public int riskGroupIncID{ get;set; }
 
		///<summary>
		///赔率编号
		///</summary>
		public int symPayID{ get;set; }
        }
}
