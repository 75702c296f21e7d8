using System;
namespace Torvavan.TradeEngine.Model
{
	/// <summary>
	/// One tradable option contract. status is a string code from "0" to "5".
	/// </summary>
	public class option
	{
            ///<summary>
            ///品种ID
            ///</summary>
            public int optionID {get;set;}

            ///<summary>
            ///所属标的物ID
            ///</summary>
            public int symbolID {get;set;}

            ///<summary>
            ///标的物名字
            ///</summary>
            public string symbolName {get;set;}

            ///<summary>
            ///期权类型  us 美式  eu 欧式
            ///</summary>
            public string type {get;set;}

            ///<summary>
            ///开始时间
            ///</summary>
            public System.DateTime startDate {get;set;}

            ///<summary>
            ///结束时间
            ///</summary>
            public System.DateTime endDate {get;set;}

            ///<summary>
            ///合同赢取
            ///</summary>
            public float profit {get;set;}

            ///<summary>
            ///合同亏损
            ///</summary>
            public float loss {get;set;}

            ///<summary>
            ///品种价格倍数
            ///</summary>
            public float multiplier {get;set;}

            ///<summary>
            ///最近一次持仓时间
            ///</summary>
            public int noPositionTime {get;set;}

            /// <summary>
            /// Used alongside noPositionTime; both are int time values.
            /// </summary>
            public int lastPositionTime {get;set;}

            ///<summary>
            ///合同最后交易时价
            ///</summary>
            public decimal endRate {get;set;}

            ///<summary>
            ///状态   0 已经发布   1 已经撮合   2 发行中 3 即将开始    4 交易中    5 已过期
            ///</summary>
            public string status {get;set;}

            ///<summary>
            ///收盘价格
            ///</summary>
            public decimal endTradePrice {get;set;}

            ///<summary>
            ///持续时间
            ///</summary>
            public int priceTick {get;set;}

            ///<summary>
            ///合同颜色
            ///</summary>
            public int color {get;set;}

            ///<summary>
            ///风控ID
            ///</summary>
            public int ruleID { get; set; }

            ///<summary>
            ///增持仓 持仓次数
            ///</summary>
            public int callPositionNum {get;set;}

            ///<summary>
            ///减持仓 持仓成功次数
            ///</summary>
            public int putPositionNum {get;set;}

            ///<summary>
            ///增持仓 持仓金额
            ///</summary>
            public float callPositionsAmount {get;set;}

            ///<summary>
            ///减持仓 持仓金额
            ///</summary>
            public float putPositionsAmount {get;set;}

            ///<summary>
            ///是否暂停
            ///</summary>
            public bool suspended {get;set;}

            ///<summary>
            ///收益比
            ///</summary>
            public float pricePer {get;set;}

            ///<summary>
            ///订单匹配ID
            ///</summary>
            public string matchID {get;set;}

            ///<summary>
            ///是否滑点
            ///</summary>
            public sbyte isSlippage {get;set;}
        }
}
