/*
 * Links a quotation feed to a CacheContent and exposes cached reads and writes, connection status
 * and data-change events. The expected order is: construct with a quotation service, call Init to
 * build the caches, then call Connect to start the feed. Feed messages that arrive before Init are
 * dropped because no cache exists yet. Each message is stored as DataType.Instant under its
 * SymbolName, which CacheContent broadcasts to every cache. All methods log exceptions instead of
 * throwing.
 */
using System;
using Torvavan.Common;
using System.Reflection;

namespace Torvavan.Service
{
    /// <summary>
    /// 数据交互处理中心
    /// Ws 即时行情接口
    /// </summary>
    public class DataCenter : IDataCenter
    {
        /// <summary>
        /// 缓存内容
        /// </summary>
        private CacheContent cachecontent;

        /// <summary>
        /// 即时行情服务
        /// </summary>
        private IQuotationService iQuotationService = null;

        /// <summary>
        /// 构造数据中心
        /// </summary>
        /// <param name="iQuotationService">行情服务</param>
        public DataCenter(IQuotationService iQuotationService)
        {
            //行情服务
            try {
                this.iQuotationService = iQuotationService;
                // Removing the handler before adding it keeps it attached to the service at most
                // once.
                this.iQuotationService.MessageReceived -= IQuotationService_MessageReceived;
                this.iQuotationService.MessageReceived += IQuotationService_MessageReceived;
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void IQuotationService_MessageReceived(object sender, SocketResult e)
        {
            try
            {
                //更新数据
                if(cachecontent!=null && e != null)
                {
                    // The whole SocketResult is cached, keyed by SymbolName, so a newer message
                    // for the same symbol goes under the same key.
                    cachecontent.SetData(DataType.Instant, e.SymbolName, e);

                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }


        /// <summary>
        /// 缓存数据
        /// </summary>
        /// <param name="datatype">数据类型</param>
        /// <param name="key">存储键值</param>
        /// <param name="data">存储数据</param>
        public void SetData<T>(DataType datatype, string key, T data) where T : class
        {
            try
            {//缓存数据
                // Before Init this does nothing, and GetData likewise returns null.
                if (cachecontent != null)
                {
                   cachecontent.SetData(datatype, key, data);
                }
            }
            catch(Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        public T GetData<T>(DataType datatype, string key) where T : class
        {
            try
            {
                if (cachecontent != null)
                {
                    return cachecontent.GetData<T>(datatype, key);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        public event EventHandler<DataChangedEventArgs> DataChanged;
        public event EventHandler<bool> StatusChanged;

        /// <summary>
        /// 初始化缓存
        /// </summary>
        public void Init()
        {
            try {
                //启动Cache缓存
                cachecontent = new CacheContent(this);
                // Calling Init again builds a fresh CacheContent, and the previous caches and
                // their contents are dropped.
                cachecontent.Init();
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 数据改变消息
        /// </summary>
        public void RasieDataChanged(DataType datatype, ChangedType changedtype, string key, Object data = null)
        {
            try
            {

                // Handlers run synchronously on the caller's thread. If one throws, the handlers
                // after it are skipped and the exception is logged here.
                if (DataChanged != null)
                {
                    DataChanged.Invoke(this, new DataChangedEventArgs(datatype, changedtype, key, data));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 连接行情服务，并通过StatusChanged通知连接状态
        /// </summary>
        public bool Connect()
        {
            try
            {
                // StatusChanged(true) is raised as soon as Init returns. An implementation that
                // handles its own connection errors, as InstantQuotesService does by scheduling a
                // retry, still reaches this line.
                iQuotationService.Init();
                if (StatusChanged != null)
                {
                    StatusChanged.Invoke(this, true);
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return false;
        }

        /// <summary>
        /// 断开行情服务
        /// </summary>
        public void DisConnect()
        {
            try
            {
                // StatusChanged(false) fires only if CloseWebSocket returns without throwing.
                iQuotationService.CloseWebSocket();
                if (StatusChanged != null)
                {
                    StatusChanged.Invoke(this, false);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        public void Reset()
        {
            try
            {
                // Before Init, cachecontent is null. The resulting exception is caught and logged,
                // so Reset then has no effect.
                cachecontent.Reset();
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
