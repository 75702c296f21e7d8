using log4net;
using System;

namespace Torvavan.Common
{
    /// <summary>
    /// 日志（log4net）
    /// </summary>
    public static class Logger
    {
        static readonly ILog log = LogManager.GetLogger("Torvavan");

        public static void Error(string methodName, Exception ex)
        {
            log.Error(methodName, ex);
        }

        public static void Info(string msg)
        {
            log.Info(msg);
        }
    }
}
