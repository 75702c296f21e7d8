using System;
namespace Torvavan.TradeEngine.Model
{
	///<summary> 
	///出金订单表 
	///</summary>
	public class withdraw
	{
        /// <summary>
        ///出金编号
        /// </summary>
        public int withdrawID { get; set; }

		///<summary>
		///所属用户编号
		///</summary>
		public int userID{ get;set; }

		///<summary>
		///所属账户
		///</summary>
		public int accountID{ get;set; }
 
		///<summary>
		///出金前账点数
		///</summary>
		public decimal preBalance{ get;set; }
 
		///<summary>
		///出金金额
		///</summary>
		public decimal amount{ get;set; }
 
		///<summary>
		///申请时间
		///</summary>
		public DateTime requestTime{ get;set; }
 
		///<summary>
		///订单确认时间
		///</summary>
		public DateTime confirmTime{ get;set; }
 
		///<summary>
		///订单状态0正在处理中、1提现失败2提现处理中，请耐心等待3处理成功4操作失败请重试5提现处理中审核中、6提现操作异常、等待公司处理、7公司处理银行账户中、8公司处理退汇中、9客户账户失败
		///</summary>
		public string status{ get;set; }
 
		///<summary>
		///选择的账户出金 银企直联0   绑定账户1
		///</summary>
		public int bankInfoID{ get;set; }
 
		///<summary>
		///0用户 1后台
		///</summary>
		public sbyte source{ get;set; }
 
		///<summary>
		///币种   人民币 RMB
		///</summary>
		public string currency{ get;set; }
 
		///<summary>
		///取消时原因
		///</summary>
		public string cancelReason{ get;set; }
 
		///<summary>
		///处理订单员工编号
		///</summary>
		public int processEmployeeID{ get;set; }
 
		///<summary>
		///确认到账员工编号
		///</summary>
		public int confirmEmployeeID{ get;set; }
 
		///<summary>
		///方式 T1 T2
		///</summary>
		public string method{ get;set; }
 
		///<summary>
		///对方机构订单编号
		///</summary>
		public string externalID{ get;set; }
 
		///<summary>
		///备注
		///</summary>
		public string remark{ get;set; }
 
		///<summary>
		///手续费
		///</summary>
		public decimal withdrawFee{ get;set; }

		///<summary>
		///1优惠出金2随机出金
		///</summary>
		public string type{ get;set; }
 
		///<summary>
		///批次号
		///</summary>
		public string batch{ get;set; }

        /// <summary>
        /// String order id, separate from the numeric withdrawID.
        /// </summary>
        public string orderID { get; set; }
        /// <summary>
        /// 银行流水号
        /// </summary>
        public string sn { get; set; }

        /// <summary>
        ///订单结果
        /// </summary>
        public int statusouter { get; set; }
    }
}
