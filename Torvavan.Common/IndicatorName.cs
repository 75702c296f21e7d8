/*
 * Lists the technical indicators as an enum with explicit integer values 0 through 13, each member
 * carrying a StringValue attribute with a Chinese label.
 */
namespace Torvavan.Common
{
    /// <summary>
    /// 指标名称
    /// </summary>
    public enum IndicatorName
    {
        /// <summary>
        /// Explicit values keep each member's number fixed even if members are reordered or
        /// inserted.
        /// </summary>
        [StringValue("平滑异同平均线")]
        MACD = 0,

        [StringValue("人气意愿指标")]
        ARBR = 1,

        [StringValue("乖离率")]
        BIAS = 2,

        [StringValue("布林均线")]
        BOLL = 3,

        [StringValue("顺势指标")]
        CCI = 4,

        [StringValue("带状能量线")]
        CR = 5,

        [StringValue("平均差")]
        DMA = 6,

        [StringValue("趋势指标")]
        DMI = 7,

        [StringValue("随机指标")]
        KD = 8,

        [StringValue("经典随机指标")]
        KDJ = 9,

        [StringValue("MA均线")]
        MA = 10,

        [StringValue("心理线")]
        PSY = 11,

        [StringValue("三重指数平均线")]
        TRIX = 12,

        /// <summary>
        /// VOL holds the highest value, 13.
        /// </summary>
        [StringValue("成交量")]
        VOL = 13

    }


}
