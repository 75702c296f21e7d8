/*
 * Contract for a quotation feed raising MessageReceived and closing its web socket.
 */
using System;
using Torvavan.Common;

namespace Torvavan.Service
{
    public interface IQuotationService
    {
        void Init();
        event EventHandler<SocketResult> MessageReceived;
        void CloseWebSocket();
    }
}
