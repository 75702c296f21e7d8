using System; using System.ComponentModel;
namespace Torvavan.TradeEngine.Model
{
	/// <summary>
	/// Links an operation centre to a broker. listOrder sets the display order.
	/// </summary>
	public  class user_relation
	{
		///<summary>
		///编号
		///</summary>
		public int id{ get;set; }
 
		///<summary>
		///运营中心编号
		///</summary>
		public int comUserID{ get;set; }
 
		///<summary>
		///经纪人编号
		///</summary>
		public int speUserID{ get;set; }

		///<summary>
		///排序
		///</summary>
		public int listOrder{ get;set; }

		///<summary>
		///状态
		///</summary>
		public sbyte status{ get;set; }
        }
}
