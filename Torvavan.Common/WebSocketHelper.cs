using Newtonsoft.Json;
using System;
using System.Reflection;

namespace Torvavan.Common
{
    /// <summary>
    /// 即时行情
    /// </summary>
    public class SocketResult
    {
        public string SymbolName { get; set; }
        public double CurrentPrice { get; set; }
        public DateTime CurrentTime { get; set; }
        public double Volume { get; set; }
    }

    /// <summary>
    /// 行情WebSocket消息解析
    /// </summary>
    public static class WebSocketHelper
    {
        /// <summary>
        /// One JSON quote message to a SocketResult; null when it cannot be read.
        /// </summary>
        public static SocketResult SocketResultParsing(string message)
        {
            try
            {
                var result = JsonConvert.DeserializeObject<SocketResult>(message);
                if (result != null && !string.IsNullOrEmpty(result.SymbolName))
                {
                    return result;
                }
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }

            return null;
        }
    }
}
