/*
 * Per-customer summary row for an agent's customer list. The money totals, order count and
 * registration time are nullable, so a customer with no matching records can read null rather than
 * zero.
 */
using System;

namespace Torvavan.TradeEngine.Model
{
    ///<summary> 
    ///我的客户视图
    ///</summary>
    public class view_mycustomer
    {
	    public int userid{ get;set; }

        public string loginName { get; set; }

        public string mobile { get; set; }

        public string userType { get; set; }

        public DateTime? regTime { get; set; }

        public decimal? inmoney{ get;set; }


        public decimal? outmoney { get; set; }

        public decimal? money { get; set; }

        public decimal? commission { get; set; }

        public decimal? subsidy { get; set; }

        /// <summary>
        /// A count held as long?, separate from the decimal money sums.
        /// </summary>
        public long? num { get; set; }

        public decimal? profit { get; set; }

        //直属代理ID
        public int directAgentID { get; set; }

  
     
    }
}
