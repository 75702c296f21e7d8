using System;
namespace Torvavan.TradeEngine.Model
{
	/// <summary>
	/// Bank-card binding request. status and type are small integer codes, listed in the property
	/// comments.
	/// </summary>
	public  class capitalaccount
	{
        ///<summary>
        ///绑定账户ID
        ///</summary>
		public int id{ get;set; }
 
		///<summary>
		///0待处理1已处理
		///</summary>
		public sbyte status{ get;set; }
 
		///<summary>
		///签约银行
		///</summary>
		public string signBank{ get;set; }
 
		///<summary>
		///开户行
		///</summary>
		public string bankName{ get;set; }
 
		///<summary>
		///银行账号
		///</summary>
		public string bankNumber{ get;set; }
 
		///<summary>
		///银行账户预留手机号
		///</summary>
		public string bankPhone{ get;set; }
 
		///<summary>
		///银行卡号
		///</summary>
		public string bankCard{ get;set; }
 
		///<summary>
		///0绑定1解绑
		///</summary>
		public sbyte type{ get;set; }
 
		///<summary>
		///所属用户
		///</summary>
		public int userID{ get;set; }
 
		///<summary>
		///银商账户号
		///</summary>
		public string accountNumber{ get;set; }
 
		///<summary>
		///投资账户,真钱or 比赛钱
		///</summary>
		public string tradeMarket{ get;set; }
 
		///<summary>
		///签约时间
		///</summary>
		public DateTime signTime{ get;set; }
 
		///<summary>
		///开户行名称
		///</summary>
		public string bankOfName{ get;set; }
 
		///<summary>
		///开户支行
		///</summary>
		public string bankBranch{ get;set; }
 
		///<summary>
		///开户城市
		///</summary>
		public string bankCity{ get;set; }
 
		///<summary>
		///开户省份
		///</summary>
		public string bankProvince{ get;set; }
        }
}
