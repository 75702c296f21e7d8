namespace Torvavan.TradeEngine.Model
{
    /// <summary>
    /// Links a role to a menu entry through menuID and the same c and a strings that the menu
    /// record carries.
    /// </summary>
    public class admin_role_priv
    {
        public int id { get; set; }
        public byte roleid { get; set; }
        public int menuID { get; set; }
        public string c { get; set; }
        public string a { get; set; }
    }
}
