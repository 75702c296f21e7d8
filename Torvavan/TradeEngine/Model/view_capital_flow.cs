namespace Torvavan.TradeEngine.Model
{
    /// <summary>
    /// Capital-flow row for display. Unlike capital_flow, type here is a string and directAgentID
    /// may be null.
    /// </summary>
    public class view_capital_flow
	{
     
            public long id { get; set; }

            public int userID { get; set; }

            public string externalID { get; set; }

            public string accountNumber { get; set; }

            public decimal preBalance { get; set; }

            public decimal amount { get; set; }

            /// <summary>
            /// Extra money figure beside amount; its value is set outside this class.
            /// </summary>
            public decimal money { get; set; }

            public int changeTime { get; set; }

            public int? directAgentID { get; set; }

            public string name { get; set; }

            //0 收款-11 提佣-22 推广-33 投注-44 中奖-55 返佣-66 佣金追缴-77 提现-88 提现手续费-99 手续费退款-1010 佣金打款-1111 出款失败退回1212 追余额1313 平仓利润差价退补1414 平仓手续费退补1515 平仓利润差价退补1616 下单手续费退补1717 转账1818 奖励1919 退款2020 个人奖金2121 主账户转其它资金账户2222 其它资金账户转主账户2323 佣金从注册账户转主账户2424 佣金从主账户转注册账户2525 佣金从注册账户转副账户2626 佣金从副账户转注册账户2727 佣金从主账户转其它资金账户2828 佣金从其它资金账户转主账户2929 存取保险柜3030 从保险柜取出3131 存入保险柜3232 分享按钮3333 解除绑定保证金3434 解除绑定管理费3535 保险柜入账3636 保险柜出账3737 操盘手账户入账3838 操盘手账户出账3939 操盘手账户锁定4040 操盘手赎回4141 代理交易费收入4242 代理交易费支出4343 代理手续费收入4444 代理手续费支出4545 奖学金4646 学员购课4747 首次入金4848 金融理财资金账户转入4949 金融理财资金账户转出5050 充值赠送5151 合买充值5252 补偿因错误被锁定金额5353 代理商转出5454 代理商转入222222 清零
            public string type { get; set; }	

	}
}
