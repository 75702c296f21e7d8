namespace Torvavan.TradeEngine.Model
{
	/// <summary>
	/// Per-admin menu grant. pID mirrors the menu parent, so a child grant can be looked up under
	/// its parent.
	/// </summary>
	public  class branch_priv
	{
        /// <summary>
        ///权限ID
        /// </summary>
        public int id { get; set; }

		///<summary>
		///管理员或代理操作员编号
		///</summary>
		public int adminID{ get;set; }
 
		///<summary>
		///菜单编号
		///</summary>
		public int menuID{ get;set; }
 
		///<summary>
		///父id
		///</summary>
		public int pID{ get;set; }
 
		///<summary>
		///子权限是否被选中
		///</summary>
		public sbyte status{ get;set; }
        }
}
