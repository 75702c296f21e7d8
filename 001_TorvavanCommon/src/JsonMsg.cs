using System.Windows;

namespace Torvavan.Common
{
    //用于增删改返回类
    public class JsonMsg
    {
        public string Msg { get; set; }
        /// <summary>
        /// Success is true only when Code is positive; zero or negative means failure.
        /// </summary>
        public int Code { get; set; }
        // 没有set，只读
        public bool Success { get { return Code > 0; } }
    }

}
