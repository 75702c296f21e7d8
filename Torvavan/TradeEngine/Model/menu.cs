namespace Torvavan.TradeEngine.Model
{
	/// <summary>
	/// Menu node. parentid is a short, which caps parent ids at 32767.
	/// </summary>
	public  class menu
	{
		///<summary>
		///菜单编号
		///</summary>
		public int id{ get;set; }
 
		///<summary>
		///菜单名写
		///</summary>
		public string name{ get;set; }
 
		///<summary>
		///父菜单编号
		///</summary>
		public short parentid{ get;set; }
 
		///<summary>
		///应用程序名
		///</summary>
		public string c{ get;set; }

		///<summary>
		///菜单动作名
		///</summary>
		public string a{ get;set; }

		///<summary>
		///菜单附加数据
		///</summary>
		public string data{ get;set; }

		///<summary>
		///是否系统菜单
		///</summary>
		public bool is_system{ get;set; }
 
		///<summary>
		///排序编号
		///</summary>
		public int listorder{ get;set; }
 
		///<summary>
		///是否在权限界面显示
		///</summary>
		public string display{ get;set; }
        }
}
