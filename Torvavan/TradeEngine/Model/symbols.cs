using System;
namespace Torvavan.TradeEngine.Model
{
    /// <summary>
    /// Tradable symbol. enable is an int while isDisplay is a bool, so checks on enable must use a
    /// numeric comparison.
    /// </summary>
    public class symbols
    {

        /// <summary>
        /// 标的物ID
        /// </summary>
        public int symbolID { get; set; }

        /// <summary>
        /// 标的物英文名
        /// </summary>
        public string symbolName { get; set; }

        /// <summary>
        /// 标的物中文名
        /// </summary>
        public string cnName { get; set; }
        /// <summary>
        /// 交易时间
        /// </summary>
        public string disTime { get; set; }
        /// <summary>
        /// 是否启用
        /// </summary>
        public int enable { get; set; }
        /// <summary>
        /// 是否显示
        /// </summary>
        public bool isDisplay { get; set; }
        /// <summary>
        /// 最小持仓金额
        /// </summary>
        public int investBase { get; set; }

        /// <summary>
        /// 当前价格
        /// </summary>
        public float currentPrice { get; set; }

        /// <summary>
        /// 当前价格时间
        /// </summary>
        public DateTime curretTime { get; set; }

        /// <summary>
        /// 是否期货
        /// </summary>
        public bool isTomorrow { get; set; }

        /// <summary>
        /// 每跳价差值
        /// </summary>
        public decimal stepValue { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int listorder { get; set; }

    }

}
