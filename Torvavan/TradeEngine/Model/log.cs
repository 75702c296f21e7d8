using System;
namespace Torvavan.TradeEngine.Model
{
    /// <summary>
    /// Audit log entry. logTag is a string flag for main account versus sub-account.
    /// </summary>
    public class log
	{
 
		///<summary>
		///日志ID
		///</summary>
		public int logID{ get;set; }
 
		///<summary>
		///操作用户ID
		///</summary>
		public int userID{ get;set; }
 
		///<summary>
		///操作用户名
		///</summary>
		public string userName{ get;set; }
 
		///<summary>
		///操作管理员ID
		///</summary>
		public int adminID{ get;set; }
 
		///<summary>
		///用户类型
		///</summary>
		public string userType{ get;set; }
 
		///<summary>
		///0主账户1子账户
		///</summary>
		public string logTag{ get;set; }
 
		///<summary>
		///日志类型
		///</summary>
		public sbyte logType{ get;set; }

		///<summary>
		///日志内容
		///</summary>
		public string remark{ get;set; }

		///<summary>
		///日志时间
		///</summary>
		public DateTime date{ get;set; }
 
		///<summary>
		///登录时IP
		///</summary>
		public string IP{ get;set; }
        }
}
