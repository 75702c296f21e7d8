/*
 * Lists line drawing types; CandleLine is zero and therefore the default value.
 */
namespace Torvavan.Models
{
    public enum LineType
    {
        CandleLine, CandleLine_Soild, USALine, TowerLine, PolyLine, VerTicalLine, BarChart
    }
}
