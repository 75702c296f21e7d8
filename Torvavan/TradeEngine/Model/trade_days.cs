using System; using System.ComponentModel;
namespace Torvavan.TradeEngine.Model
{
	/// <summary>
	/// Weekly trading window. day runs 1 (Monday) to 7 (Sunday), not the .NET DayOfWeek numbering
	/// where Sunday is 0.
	/// </summary>
	public  class trade_days
	{
		///<summary>
		///交易开始时间 
		///</summary>
		public string start_time{ get;set; }
 
		///<summary>
		///交易日编号
		///</summary>
		public int id{ get;set; }
 
		///<summary>
		///交易结束时间
		///</summary>
		public string end_time{ get;set; }
 
		///<summary>
		///星期几   1-星期一 2- 星期二  3- 星期三 4 - 星期四  5 - 星期五 6 - 星期六 7 - 星期天
		///</summary>
		public sbyte day{ get;set; }
        }
}
