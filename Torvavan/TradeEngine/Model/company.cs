namespace Torvavan.TradeEngine.Model
{
	/// <summary>
	/// Company identity data tied to a user. companyType holds 0 or 1, as listed.
	/// </summary>
	public  class company
	{
        /// <summary>
        ///个人编号
        /// </summary>
        public int companyID { get; set; }

		///<summary>
		///用户编号
		///</summary>
		public int userID{ get;set; }
 
		///<summary>
		///机构名称
		///</summary>
		public string companyName{ get;set; }
 
		///<summary>
		///机构类型  营业执照 0 or 组织机构代码证1
		///</summary>
		public sbyte companyType{ get;set; }
 
		///<summary>
		///机构证件代码
		///</summary>
		public string companyCode{ get;set; }

		///<summary>
		///联系方式(联系人姓名 座机 手机 微信号 IM号 QQ号 E-Mail等等)
		///</summary>
		public string contactPerson{ get;set; }
        }
}
