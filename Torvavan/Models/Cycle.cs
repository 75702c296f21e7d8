/*
 * Lists chart time cycles; OneMin is zero, so it is this enum's default value.
 */
namespace Torvavan.Models
{
    public enum Cycle
    {
        OneMin, FiveMin, Quarter, HalfHour, OneHour, OneDay, OneWeek, OneMonth
    }
}
