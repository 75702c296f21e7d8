using log4net;
using System;

// log4net reads its settings from the program's App.config.
[assembly: log4net.Config.XmlConfigurator]

namespace Torvavan.Common
{
    /// <summary>
    /// 日志（log4net）
    /// </summary>
    public static class Logger
    {
        static readonly ILog log = LogManager.GetLogger("Torvavan");

        /// <summary>
        /// Logs the exception and hands it to ExceptionHelper, which tells of a lost connection.
        /// </summary>
        public static void Error(string methodName, Exception ex)
        {
            log.Error(methodName, ex);
            ExceptionHelper.Instance.ExecException(ex);
        }

        public static void Info(string msg)
        {
            log.Info(msg);
        }
    }
}
