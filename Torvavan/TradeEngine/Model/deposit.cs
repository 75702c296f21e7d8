using System;
namespace Torvavan.TradeEngine.Model
{
    /// <summary>
    /// Deposit request. amount is float while preBalance and withdrawFee are decimal, so mixing
    /// them needs an explicit conversion.
    /// </summary>
    public class deposit
    {
        /// <summary>
        /// The only nullable field here, so a deposit can be stored with no user set.
        /// </summary>
        public int? userID { get; set; }

        ///<summary>
        ///入金编号
        ///</summary>
        public int depositID{ get;set; }
 
		///<summary>
		///所属账户ID
		///</summary>
		public int accountID{ get;set; }
 
		///<summary>
		///选择的银行账户 银企直联0  绑定账户1
		///</summary>
		public int bankInfoID{ get;set; }
 
		///<summary>
		///0用户1后台操作
		///</summary>
		public sbyte source{ get;set; }
 
		///<summary>
		///对方机构的订单编号
		///</summary>
		public string externalID{ get;set; }
 
		///<summary>
		///入金金额
		///</summary>
		public float amount{ get;set; }

		///<summary>
		///入金申请时间
		///</summary>
		public DateTime requestTime{ get;set; }

		///<summary>
		///反馈时间
		///</summary>
		public DateTime confirmTime{ get;set; }
 
		///<summary>
		///状态    -1   发起充值请求  0   处理中   1    处理成功、    2    充值失败请重试      3   操作失败请重试    
		///</summary>
		public string status{ get;set; }
 
		///<summary>
		///处理订单员工编号
		///</summary>
		public int processEmployeeID{ get;set; }
 
		///<summary>
		///确认到账员工编号
		///</summary>
		public int confirmEmployeeID{ get;set; }
 
		///<summary>
		///订单结算币种   人民币   RMB
		///</summary>
		public string currency{ get;set; }
 
		///<summary>
		///订单类型
		///</summary>
		public string type{ get;set; }
 
		///<summary>
		///备注
		///</summary>
		public string remark{ get;set; }
 
		///<summary>
		///充值前的余额
		///</summary>
		public decimal preBalance{ get;set; }
 
		///<summary>
		///手续费
		///</summary>
		public decimal withdrawFee{ get;set; }
 
		///<summary>
		///批次号
		///</summary>
		public string batch{ get;set; }
        }
}
