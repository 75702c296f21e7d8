using System; using System.ComponentModel;
namespace Torvavan.TradeEngine.Model
{
	/// <summary>
	/// Closed period with absolute start and end times.
	/// </summary>
	public  class untrade_days
	{
        /// <summary>
        /// 编号
        /// </summary>
        public int id { get; set; }

		///<summary>
		///非交易时间开始
		///</summary>
		public DateTime start_time{ get;set; }
 
		///<summary>
		///非交易时间结束
		///</summary>
		public DateTime end_time{ get;set; }
        }
}
