using System; using System.ComponentModel;
namespace Torvavan.TradeEngine.Model
{
	/// <summary>
	/// Key-value system setting. value is a string, so each caller must parse it.
	/// </summary>
	public  class system_inc
	{

        public int id { get; set; }

		///<summary>
		///属性名称
		///</summary>
		public string name{ get;set; }
 
		///<summary>
		///中文解释
		///</summary>
		public string cnname{ get;set; }
 
		///<summary>
		///属性值
		///</summary>
		public string value{ get;set; }
        }
}
