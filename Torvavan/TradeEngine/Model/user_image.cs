using System;

namespace Torvavan.TradeEngine.Model
{
    /// <summary>
    /// Uploaded verification image. type is 0 for ID card, 1 for bank card and 2 for business
    /// licence.
    /// </summary>
    public class user_image
    {
        /// <summary>
        ///ID
        /// </summary>
        public int imageID { get; set; }

        /// <summary>
        ///用户ID
        /// </summary>
        public int userID { get; set; }

        /// <summary>
        ///图片URL
        /// </summary>
        public string url { get; set; }

        /// <summary>
        ///上传时间
        /// </summary>
        public DateTime addTime { get; set; }

        /// <summary>
        ///状态 0未验证  1 已验证
        /// </summary>
        public sbyte status { get; set; }

        /// <summary>
        ///管理员ID
        /// </summary>
        public int adminID { get; set; }

        /// <summary>
        ///上传类型 0身份证 1银行卡 2营业执照
        /// </summary>
        public sbyte type { get; set; }

        /// <summary>
        ///备注信息
        /// </summary>
        public string remark { get; set; }
    }
}
