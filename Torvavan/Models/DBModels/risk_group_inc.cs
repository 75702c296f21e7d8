using System; using System.ComponentModel;
namespace Torvavan.Models.DBModels
{
	///<summary> 
	///下注控制属性表 
	///</summary>
	public class risk_group_inc
	{
        /// <summary>
        ///风控编号
        /// </summary>
        public int riskGroupIncID { get; set; }

		///<summary>
		///类型： 0 全局 1独立
		///</summary>
		public sbyte type{ get;set; }

		///<summary>
		///标的物编号
		///</summary>
		public int symbolID{ get;set; }

		///<summary>
		///通名     ONE_TOUCH	    ALWAYS_OUT  二元期权类型
		///</summary>
		public string optionType{ get;set; }
 
		///<summary>
		///排除时间
		///</summary>
		public string disTime{ get;set; }
 
		///<summary>
		///赔率     0.75-0.82  预留  
		///</summary>
		public float payout{ get;set; }
 
		///<summary>
		///最小订单金额
		///</summary>
		public float minPos{ get;set; }
 
		///<summary>
		///最大订单金额
		///</summary>
		public float maxPos{ get;set; }
 
		///<summary>
		///总投注金额
		///</summary>
		public float posTotal{ get;set; }
 
		///<summary>
		///最大交易次数
		///</summary>
		public int maxTrades{ get;set; }
 
		///<summary>
		///交易类型 只交易 0反转交易 1全产品 2
		///</summary>
		public sbyte tradeType{ get;set; }

		///<summary>
		///盘口类型 0公盘1顺势 2反势  预留
		///</summary>
		public sbyte offerType{ get;set; }

		///<summary>
		///盘口单位  Xpip   预留
		///</summary>
		public sbyte offerUnit{ get;set; }
 
		///<summary>
		///每跳价差值  预留
		///</summary>
		public int stepValue{ get;set; }
 
		///<summary>
		///标的物赔率编号[[01,02,03]]
		///</summary>
		public string payoutIDs{ get;set; }
        }
}
