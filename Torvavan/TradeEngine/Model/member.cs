namespace Torvavan.TradeEngine.Model
{
	///<summary> 
	///代理人信息表 
	///</summary>
	public class member
	{
		///<summary>
		///代理人编号
		///</summary>
		public int id{ get;set; }
 
		///<summary>
		///用户编号
		///</summary>
		public int userID{ get;set; }
 
		///<summary>
		///代理人类型  会员 or 经纪人 1 or 运营中心2 or 微经纪人 3  母代理商4
		///</summary>
		public sbyte memberType{ get;set; }

		///<summary>
		///代理商名称
		///</summary>
		public string memberName{ get;set; }

		///<summary>
		///客户冻结保证金
		///</summary>
		public float froeenMargin{ get;set; }
 
		///<summary>
		///触发免保证金阈值
		///</summary>
		public float thresholdMargin{ get;set; }
 
		///<summary>
		///税点
		///</summary>
		public float taxRate{ get;set; }
 
		///<summary>
		///抽水
		///</summary>
		public float takeOut{ get;set; }
 
		///<summary>
		///运营点数
		///</summary>
		public decimal opCenterFeeRate{ get;set; }

		///<summary>
		///分成比率
		///</summary>
		public decimal revSharepercent{ get;set; }
 
		///<summary>
		///境外合同返管理费比
		///</summary>
		public float marginFee{ get;set; }
        }
}
