/*
 * Routes caught exceptions to subscribers through a lazily created shared instance. An exception
 * of one of the listed communication or socket types raises the session-closed event, with the
 * exception as sender and an empty string as argument. Any error thrown while the event is raised
 * is logged, not rethrown.
 */
using System;

namespace Torvavan.Common
{
    /// <summary>异常分析类
    /// 
    /// </summary>
    public class ExceptionHelper
    {
        private static ExceptionHelper _ExceptionHelper = null;
        private static object _LockObj = new object();

        public static ExceptionHelper Instance
        {
            get
            {
                // Checked twice so that the lock is only taken before creation, and two racing
                // threads cannot both create an instance.
                if (_ExceptionHelper == null)
                {
                    lock (_LockObj)
                    {
                        if (_ExceptionHelper == null)
                        {
                            _ExceptionHelper = new ExceptionHelper();
                        }
                    }
                }
                return _ExceptionHelper;
            }
        }

        /// <summary>
        /// 会话断开事件
        /// </summary>
        public event EventHandler<string> OnSessionClosed;

        public ExceptionHelper()
        {

        }

        public void ExecException(Exception exception)
        {
            try
            {
                // Exceptions of any other type do nothing.
                if (exception is System.ServiceModel.ProtocolException ||
                    exception is System.Net.Sockets.SocketException ||
                    exception is System.ServiceModel.CommunicationException ||
                    exception is System.ServiceModel.CommunicationObjectAbortedException)
                {
                    if (OnSessionClosed != null)
                    {
                        OnSessionClosed(exception, "");
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception thrown by a subscriber ends up here and is logged under the name
                // ExecException.
                Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
