using System;
using System.Reflection;
using System.Web;

namespace Torvavan.Common
{
    public class CookiesHelper
    {
        /// <summary>
        /// 创建和修改cookies值
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void CreateCookies(string key, string value)
        {
            try
            {
                string val;
                if (GetCookieValues(key, out val))
                {
                    if (val == value)
                    {
                        // Same value: only the expiry is pushed out by 7 days rather than adding a
                        // new cookie. The response cookie the indexer creates starts empty, so the
                        // value is set again.
                        HttpContext.Current.Response.Cookies[key].Value = value;
                        HttpContext.Current.Response.Cookies[key].Expires = DateTime.Now.AddDays(7);
                        return;
                    }
                }

                HttpCookie cookie = new HttpCookie(key);
                cookie.Value = value;
                cookie.Expires = DateTime.Now.AddDays(7);
                HttpContext.Current.Response.Cookies.Add(cookie);
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }
        }

        /// <summary>
        /// Reads the request cookies of the current HttpContext; with no context the access throws
        /// and false is returned.
        /// </summary>
        public static bool GetCookieValues(string key, out string value)
        {
            value = null;
            try
            {
                if (HttpContext.Current.Request.Cookies[key] == null)
                {
                    return false;
                }
                value = HttpContext.Current.Request.Cookies[key].Value;
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }
            return false;
        }
    }
}
