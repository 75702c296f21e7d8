using System;
namespace Torvavan.TradeEngine.Model
{
	/// <summary>
	/// Login state per user. Each flag is a signed byte holding 0 or 1.
	/// </summary>
	public  class user_attr
	{
        /// <summary>
        ///记录ID
        /// </summary>
        public int changID { get; set; }

		///<summary>
		///用户编号
		///</summary>
		public int userID{ get;set; }
 
		///<summary>
		///0正常用户  1异常账户
		///</summary>
		public sbyte isAbnormal{ get;set; }
 
		///<summary>
		///0离线  1在线
		///</summary>
		public sbyte onlineStatus{ get;set; }

		///<summary>
		///最后登录时间
		///</summary>
		public DateTime lastLoginTime{ get;set; }
 
		///<summary>
		///最后登录IP
		///</summary>
		public string loginIP{ get;set; }
 
		///<summary>
		///最后登录城市
		///</summary>
		public string city{ get;set; }
 
		///<summary>
		///登录方式 0 网站登录 1 移动客户端
		///</summary>
		public sbyte onDevice{ get;set; }
        }
}
