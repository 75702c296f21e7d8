/*
 * Row shape for an administrator or agent operator account, with role, login, contact, master link
 * and expiry fields.
 */
using System;

namespace Torvavan.TradeEngine.Model
{
    public class admin
    {
        public int userid { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        public short roleid { get; set; }
        public string encrypt { get; set; }
        public string lastloginip { get; set; }
        /// <summary>
        /// Login and add times are kept as integers rather than DateTime, so callers must convert
        /// them.
        /// </summary>
        public Int64 lastlogintime { get; set; }
        public string email { get; set; }
        public string realname { get; set; }
        public int relation_userid { get; set; }
        public string mobile { get; set; }
        public bool status { get; set; }
        public int masterID { get; set; }
        public sbyte isMaster { get; set; }
        public bool expire_type { get; set; }//代理使用期限类型： 0 永远有效 ，1 到某天为止
        public int addtime { get; set; }
        public int expire_time { get; set; }//到某天为止
    }
}
