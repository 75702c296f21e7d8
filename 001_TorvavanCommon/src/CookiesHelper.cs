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
                        // new cookie.
                        HttpContext.Current.Response.Cookies[key].Expires = DateTime.Now.AddDays(7);
                        return;
                    }
                }

                HttpCookie cookie = new HttpCookie(key);
                // The value is stored as a subkey named like the cookie, while GetCookieValues
                // reads the whole cookie Value, so the read form is "key=value" rather than the
                // raw value.
                cookie.Values[key] = value;
                cookie.Expires = DateTime.Now.AddDays(7);
                HttpContext.Current.Response.Cookies.Add(cookie);
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }
        }

        /// <summary>
        /// Reads the response cookies of the current HttpContext; with no context the access throws
        /// and false is returned.
        /// </summary>
        public static bool GetCookieValues(string key, out string value)
        {
            value = null;
            try
            {
                // Indexing Response.Cookies creates a missing cookie, so this null check does not
                // detect absence.
                if (HttpContext.Current.Response.Cookies[key] == null)
                {
                    return false;
                }
                value = HttpContext.Current.Response.Cookies[key].Value;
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
