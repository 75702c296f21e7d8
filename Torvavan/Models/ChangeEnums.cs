namespace Torvavan.Models
{
    /// <summary>
    /// 显示盘口变化方向
    /// </summary>
    public enum ChangeEnums
    {
        /// <summary>
        /// Direction of a price change used for display.
        /// </summary>
        Up,
        Down
    }
}
