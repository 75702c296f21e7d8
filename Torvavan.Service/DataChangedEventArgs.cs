/*
 * Read-only payload for DataCenter.DataChanged. It carries which DataType changed, how it changed,
 * the key, and optional data and tag. Values are set only by the constructor; the parameterless
 * one leaves them at their defaults.
 */
using System;

namespace Torvavan.Service
{
    public class DataChangedEventArgs
    {

        private DataType dataType;
        private ChangedType changedType;
        private string stockCode;
        private object data;
        private object tag;


        public DataType DataType { get { return dataType; } }
        public ChangedType ChangedType { get { return changedType; } }
        public string StockCode { get { return stockCode; } }
        public object Data { get { return data; } }
        public object Tag { get { return tag; } }


        public DataChangedEventArgs()
        {

        }

        /// <summary>
        /// DataCenter.RasieDataChanged passes its key as stockcode and never supplies tag.
        /// </summary>
        public DataChangedEventArgs(DataType datatype, ChangedType changedtype, string stockcode = null, Object data = null,Object tag = null)
        {
            dataType = datatype;
            changedType = changedtype;
            stockCode = stockcode;
            this.data = data;
            this.tag = tag;
        }

    }
}
