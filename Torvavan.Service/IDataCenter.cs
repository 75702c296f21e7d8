/*
 * Contract for a hub holding data by DataType and key, with connect and disconnect, StatusChanged
 * and DataChanged events, and RasieDataChanged to raise the latter.
 */
using Torvavan.Common;
using System;

namespace Torvavan.Service
{
    public interface IDataCenter
    {
        event EventHandler<bool> StatusChanged;
        event EventHandler<DataChangedEventArgs> DataChanged;
        void Init();
        void SetData<T>(DataType datatype, string key, T data) where T : class;
        T GetData<T>(DataType datatype, string key) where T : class;
        bool Connect();
        void DisConnect();
        void Reset();
        void RasieDataChanged(DataType datatype, ChangedType changedtype, string key, object data = null);
    }
}
