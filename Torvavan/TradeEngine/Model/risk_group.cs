namespace Torvavan.TradeEngine.Model
{
	/// <summary>
	/// Risk group with English and Chinese names.
	/// </summary>
	public  class risk_group
	{
		/// <summary>
		///风控编号
		/// </summary>
		public int riskGroupID{ get;set; }
 
		///<summary>
		///英文名称
		///</summary>
		public string Group{ get;set; }
 
		///<summary>
		///中文名称
		///</summary>
		public string GroupCN{ get;set; }
        }
}
