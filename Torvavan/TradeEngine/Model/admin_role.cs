/*
 * Role row with a byte id, display name, sort order and a disabled flag.
 */
namespace Torvavan.TradeEngine.Model
{
    public  class admin_role
    {
        public byte roleid { get; set; }
        public string rolename { get; set; }
        public string description { get; set; }
        public int listorder { get; set; }
        public bool disabled { get; set; }
    }
}
