using System;
using System.Threading;

namespace Torvavan.Common
{
    /// <summary>
    /// 后台循环线程
    /// </summary>
    public class ThreadHelper
    {
        private volatile bool running;

        /// <summary>
        /// Runs body on its own thread again and again while it returns true and Stop was not called.
        /// </summary>
        public void Start(Func<bool> body)
        {
            running = true;
            var thread = new Thread(() =>
            {
                try
                {
                    while (running && body())
                    {
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(System.Reflection.MethodBase.GetCurrentMethod().Name, e);
                }
                running = false;
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            running = false;
        }
    }
}
