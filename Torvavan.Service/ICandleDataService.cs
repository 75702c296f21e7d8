/*
 * Contract to read a symbol's candle line for a cycle value and to push keyed updates.
 */
using Torvavan.Common;
using Torvavan.Models;

namespace Torvavan.Service 
{
    public interface ICandleDataService
    {
        CandleLine GetData(string symobolName,int CycleValue);
        void SetData(string key,DataType dataType = DataType.Instant,SocketResult res = null);   
    }
}
