using System; using System.ComponentModel;
namespace Torvavan.TradeEngine.Model
{
	/// <summary>
	/// Risk exclusion entry. disTime is free text, so its format must be parsed.
	/// </summary>
	public  class single_throw_inc
	{
        public int id { get; set; }
		///<summary>
		///成员ID，可以是 二元期权投资账户、交易渠道、交易内竞
		///</summary>
		public int memberID{ get;set; }
 
		///<summary>
		///排除时间
		///</summary>
		public string disTime{ get;set; }
        }
}
