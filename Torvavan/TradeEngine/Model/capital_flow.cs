namespace Torvavan.TradeEngine.Model
{
	/// <summary>
	/// One balance change. The balance after the change is preBalance + amount, for example 100 +
	/// (-30) = 70.
	/// </summary>
	public  class capital_flow
	{
        ///<summary> 
        ///资金变化编号
        ///</summary>
        public long id{ get;set; }

		///<summary>
		///变化发生的账户 用户编号
		///</summary>
		public int userID{ get;set; }
 
		///<summary>
		///发生用户编号
		///</summary>
		public int fromUserID{ get;set; }
 
		///<summary>
		///发生的代理编号
		///</summary>
		public int adminID{ get;set; }
 
		///<summary>
		///资金变化前余额
		///</summary>
		public decimal preBalance{ get;set; }
 
		///<summary>
		///变化的金额
		///</summary>
		public decimal amount{ get;set; }
 
		///<summary>
		///外部交易ID
		///</summary>
		public string externalID{ get;set; }
 
		///<summary>
		///操作行为   入金    0     返佣    1    红利    2   双向传输返佣    3  出金   4    抽水   5  交易  6    转账7    手续费8   冻结资金到账户9冻结资金清零10提佣11订单返佣12撤销13翻倍佣金 14 合同红利15 下级代理下注16 还贷 17提成18管理费-19保证金-20绑定返佣冻结21投资码费22系统账户入金23系统账户出金24系统账户报名2125注册点数解冻26管理费 27 报名费扣除    28  系统账户分红29  系统账户入金 30 系统账户出账31 注册点数32 账户余额扣除33撤单管理费 
		///</summary>
		public sbyte type{ get;set; }
 
		///<summary>
		///交易  0成功  1 已撤销   2 财务成功
		///</summary>
		public sbyte status{ get;set; }
 
		///<summary>
		///变化发生时间
		///</summary>
		public int changeTime{ get;set; }
        }
}
