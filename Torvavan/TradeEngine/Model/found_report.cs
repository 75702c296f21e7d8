using System; using System.ComponentModel;
namespace Torvavan.TradeEngine.Model
{
    /// <summary>
    /// Daily balance report per user. dateTime is an int day key, not a DateTime.
    /// </summary>
    public class found_report
	{
		///<summary>
		///主键ID
		///</summary>
		public long reportID{ get;set; }
 
		///<summary>
		///用户ID
		///</summary>
		public int userID{ get;set; }
 
		///<summary>
		///用户名
		///</summary>
		public string name{ get;set; }
 
		///<summary>
		///登录名
		///</summary>
		public string loginName{ get;set; }
 
		///<summary>
		///用户类型 0会员1 经纪人 2运营中心 3管理员 4总公司
		///</summary>
		public sbyte userType{ get;set; }
 
		///<summary>
		///全网代理id
		///</summary>
		public string allAgentsID{ get;set; }
 
		///<summary>
		///运营中心名称
		///</summary>
		public string opName{ get;set; }
 
		///<summary>
		///经纪人名称
		///</summary>
		public string comName{ get;set; }
 
		///<summary>
		///上级直属代理名
		///</summary>
		public string agmemberName{ get;set; }
 
		///<summary>
		///上级最原始代理名
		///</summary>
		public string ogmemberName{ get;set; }
 
		///<summary>
		///代理名
		///</summary>
		public string agName{ get;set; }
 
		///<summary>
		///微经纪名
		///</summary>
		public string micName{ get;set; }
 
		///<summary>
		///账户号
		///</summary>
		public string accountNumber{ get;set; }
 
		///<summary>
		///账户前余额
		///</summary>
		public decimal preBalance{ get;set; }
 
		///<summary>
		///账户余额
		///</summary>
		public decimal balance{ get;set; }

		///<summary>
		///应出稿
		///</summary>
		public decimal dueBalance{ get;set; }

		///<summary>
		///差额
		///</summary>
		public decimal differBalance{ get;set; }
 
		///<summary>
		///客户交易盈亏
		///</summary>
		public decimal tradeWonLost{ get;set; }
 
		///<summary>
		///订单返佣
		///</summary>
		public decimal orderRebate{ get;set; }
 
		///<summary>
		///转佣
		///</summary>
		public decimal transerOrderRebate{ get;set; }
 
		///<summary>
		///手续费
		///</summary>
		public decimal tradeFee{ get;set; }
 
		///<summary>
		///交易中心佣金
		///</summary>
		public decimal transactionFee{ get;set; }

        /// <summary>
        /// 当日入金总额
        /// </summary>
        public decimal deAmount { get; set; }

        /// <summary>
        /// 当日出金总额
        /// </summary>
        public decimal wiAmount { get; set; }

		/// <summary>
		/// 除掉入金 开始余额
		/// </summary>
		public decimal cleanDeAmount { get; set; }
        /// <summary>
        /// 可出金总额
        /// </summary>
        public decimal CanOutBanlance { get; set; }

		/// <summary>
		/// 当日变化
		/// </summary>
		public decimal todayChange { get; set; }

		/// <summary>
		/// 日期
		/// </summary>
		public int dateTime { get; set; }

		/// <summary>
		/// 冻结赏金
		/// </summary>
		public decimal freezeRebate { get; set; }

		/// <summary>
		/// 现金资金
		/// </summary>
		public decimal nowCanUse { get; set; }
    }
}
