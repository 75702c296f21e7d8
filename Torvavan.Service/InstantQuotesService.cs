using Torvavan.Common;
using System;
using System.Collections.Concurrent;
using WebSocket4Net;

namespace Torvavan.Service
{
    /// <summary>
    /// 即时行情Web Service
    /// </summary>
    public class InstantQuotesService : IQuotationService
    {
        
        private WebSocket4Net.WebSocket websocket;

        public InstantQuotesService()
        {
            
        }

        public event DataChanged OnDataChangedEvent;
        public event EventHandler<SocketResult> MessageReceived;

        public delegate void DataChanged(SocketResult res);

        /// <summary>
        /// Each raw socket message is parsed once and delivered to both event styles.
        /// </summary>
        private void Websocket_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            try
            {
                SocketResult sr = WebSocketHelper.SocketResultParsing(e.Message);

                // Messages that fail to parse into a SocketResult are dropped.
                if(sr == null)
                {
                    return;
                }

                if (OnDataChangedEvent != null)
                {
                    OnDataChangedEvent(sr);
                }

                if(MessageReceived != null)
                {
                    // Sender is null here, so subscribers cannot rely on it.
                    MessageReceived(null, sr);
                }

            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }


        /// <summary>
        /// 初始化操作
        /// </summary>
        public void Init()
        {
            try
            {
                // The feed address is read from the "QuotationUrl" app setting.
                websocket = new WebSocket4Net.WebSocket(ConfigHelper.GetAppsettingValue("QuotationUrl"));
                // The handler is attached before Open, so the first messages are delivered too.
                websocket.MessageReceived += Websocket_MessageReceived;
                websocket.Open();
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);

                // The failed socket is released and the connection is tried again a second later.
                if (websocket != null) { websocket.Dispose(); }
                //重新连接
                System.Threading.Tasks.Task.Delay(1000).ContinueWith(t => Init());
            }
        }

        /// <summary>
        /// 关闭行情WebSocket
        /// </summary>
        public void CloseWebSocket()
        {
            try
            {
                // Throws and logs if Init never ran, since the socket is still null.
                websocket.Close();
            }
            catch (Exception ex)
            {
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
