using Torvavan.Common;
using System;

namespace Torvavan.ViewModel
{
    /// <summary>
    /// 服务推送消息
    /// </summary>
    public interface IServiceFeedBack
    {
        event EventHandler OnServiceFeedBack;
    }

    /// <summary>
    /// Carries a message pushed by the server: the parsed result and the JSON it came from.
    /// </summary>
    public class ServiceFeedBackEventArgs : EventArgs
    {
        public ServiceResult<object> Msg { get; private set; }
        public string Json { get; private set; }

        public ServiceFeedBackEventArgs(ServiceResult<object> msg, string json)
        {
            Msg = msg;
            Json = json;
        }
    }
}
