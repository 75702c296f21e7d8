using System;

namespace Torvavan.TradeEngine.Model
{
    /// <summary>
    /// Platform user. userType is 0 for investor, 1 for agent and 2 for admin. allAgentsID holds
    /// the whole upline chain as one string.
    /// </summary>
    public class user
	{

        /// <summary>
        /// 主键ID 用户ID
        /// </summary>
        public int userID{ get;set; }

		///<summary>
		///账户名
		///</summary>
		public string loginName{ get;set; }

		///<summary>
		///证件类型  0 身份证 1 香港身份证 2 澳门身份证 3台湾身份证 4 护照 5 驾驶证
		///</summary>
		public int certificates_type{ get;set; }

		///<summary>
		///证件号码
		///</summary>
		public string userIDcard{ get;set; }

		///<summary>
		///登录密码
		///</summary>
		public string password{ get;set; }

		///<summary>
		///代理商编号
		///</summary>
		public int memberID{ get;set; }

		///<summary>
		///风控编号
		///</summary>
		public int riskGroupID{ get;set; }

		///<summary>
		///风控取消编号B
		///</summary>
		public int singleThrowID{ get;set; }

		///<summary>
		///客户姓名
		///</summary>
		public string name{ get;set; }

		///<summary>
		///机构名称
		///</summary>
		public string companyName{ get;set; }

		///<summary>
		///用户类型   0 投资账户  1 代理商身份  2  管理账户
		///</summary>
		public int userType{ get;set; }

		///<summary>
		///邮箱
		///</summary>
		public string email{ get;set; }

		///<summary>
		///电话号码 固定电话
		///</summary>
		public string phone{ get;set; }

		///<summary>
		///是否已经验证手机
		///</summary>
		public int status { get; set; }

		///<summary>
		///账户是否可用
		///</summary>
		public int enable{ get;set; }

		///<summary>
		///权限组
		///</summary>
		public int permissionID{ get;set; }

		///<summary>
		///直属代理编号
		///</summary>
		public int directAgentID{ get;set; }

		///<summary>
		///全部上级代理编号
		///</summary>
		public string allAgentsID{ get;set; }

		///<summary>
		///预留标示
		///</summary>
		public string reservedSignature{ get;set; }

		///<summary>
		///邀请码
		///</summary>
		public string agentCode{ get;set; }

		///<summary>
		///0没有使用邀请码用户1邀请码，2介绍人代码
		///</summary>
		public int isAgentCode{ get;set; }

		///<summary>
		///最终修改时间
		///</summary>
		public DateTime lastModifyTime{ get;set; }

		///<summary>
		///最终修改人
		///</summary>
		public string lastModifyby{ get;set; }

		///<summary>
		///手机号码
		///</summary>
		public string mobile{ get;set; }

		///<summary>
		///备注
		///</summary>
		public string description{ get;set; }

		///<summary>
		///详细地址
		///</summary>
		public string address{ get;set; }

		///<summary>
		///注册时间
		///</summary>
		public DateTime regTime{ get;set; }

		///<summary>
		///激活时间
		///</summary>
		public DateTime activeDatetime{ get;set; }

		///<summary>
		///国籍
		///</summary>
		public string nationality{ get;set; }

		///<summary>
		///省份
		///</summary>
		public string province{ get;set; }

		///<summary>
		///用户来源
		///</summary>
		public int source{ get;set; }

		///<summary>
		///性别
		///</summary>
		public string sex{ get;set; }

		///<summary>
		///IP地址
		///</summary>
		public string ip{ get;set; }

		///<summary>
		///所在城市
		///</summary>
		public string city{ get;set; }

		///<summary>
		///用户分类
		///</summary>
		public int type{ get;set; }

		///<summary>
		///所属运营中心编号
		///</summary>
		public string agentsID{ get;set; }
 
       }
}
