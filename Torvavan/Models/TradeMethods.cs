/*
 * Lists three trade methods; Standard is zero, so it is the enum's default.
 */
namespace Torvavan.Models
{
    public enum TradeMethods
    {
        Standard, Click, DoubleClick
    }
}
