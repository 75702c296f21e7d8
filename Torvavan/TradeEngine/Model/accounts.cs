/// <summary>
/// accounts 的摘要说明
/// </summary>
namespace Torvavan.TradeEngine.Model
{
    using System;

    /// <summary>
    /// Plain data holder for one trading account. Money fields are decimal, and type splits
    /// real-money accounts (true) from sub-accounts (false).
    /// </summary>
    public class accounts
    {
        /// <summary>
        /// Parameterless constructor, so the class can be created empty and filled property by
        /// property.
        /// </summary>
        public accounts()
            : base()
        {

        }

        /// <summary>
        /// 账户ID
        /// </summary>
        public int accountID { get; set; }

        ///<summary>
        /// 账户号码
        ///</summary>
        public string accountNumber { get; set; }

        ///<summary>
        /// 账户所属用户
        ///</summary>
        public int userID { get; set; }

        ///<summary>
        /// 客户类型的编号
        ///</summary>
        public int groupID { get; set; }

        ///<summary>
        /// 账户类型  True 真钱账户  False 子账户
        ///</summary>
        public bool type { get; set; }

        ///<summary>
        /// 账户余额
        ///</summary>
        public decimal balance { get; set; }

        ///<summary>
        /// 账户是否可用
        ///</summary>
        public bool enable { get; set; }

        ///<summary>
        /// 账户返佣点数
        ///</summary>
        public decimal rebateRate { get; set; }

        ///<summary>
        /// 账户操作前的余额
        ///</summary>
        public decimal preBalance { get; set; }

        ///<summary>
        /// 最后修改的时间
        ///</summary>
        public DateTime lastModityTime { get; set; }

        ///<summary>
        /// 账户币种
        ///</summary>
        public string currency { get; set; }

        ///<summary>
        /// 出次风险编号
        ///</summary>
        public long singleThrowID { get; set; }

        ///<summary>
        /// 冻结返佣
        ///</summary>
        public decimal freezeRebate { get; set; }

        ///<summary>
        /// 账户手续费算点数
        /// </summary>
        public decimal commissionRate { get; set; }

        /// <summary>
        /// 账户交易密码
        /// </summary>
        public string password { get; set; }
    }
}
