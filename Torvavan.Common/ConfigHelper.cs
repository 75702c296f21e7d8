/*
 * Reads appSettings entries from the application configuration and turns delimited values into
 * key/value maps. Exceptions are logged and swallowed, so callers see null or false instead. The
 * split readers feed GetValues, which builds a dictionary that the key lookups search by value.
 * GetKeysByValues and GetURL chain those two steps on a named setting.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace Torvavan.Common
{
    public class ConfigHelper
    {
        public static string[] GetAppsettingValue(string key, char separator)
        {
            try
            {
                // A missing key gives null from AppSettings, so Trim throws; that is logged and
                // null is returned. Trim applies only to the whole value, so spaces around each
                // separator stay in the parts.
                return ConfigurationManager.AppSettings[key].Trim().Split(separator);
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }

            return null;
        }

        public static string GetAppsettingValue(string key)
        {
            try
            {
                // Same missing-key behaviour as the split overload: the exception is logged, then
                // null is returned.
                return ConfigurationManager.AppSettings[key].Trim();
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }

            return null;
        }

        public static bool TryGetAppsettingValues(string key, char separator, out string[] value)
        {
            value = null;
            try
            {
                // On a missing key the exception leaves value null, and the method returns false
                // after logging.
                value = ConfigurationManager.AppSettings[key].Trim().Split(separator);
                if (value != null)
                {
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }

            return false;
        }

        public static bool TryGetAppsettingValue(string key, out string value)
        {
            value = null;
            try
            {
                // Mirrors TryGetAppsettingValues without the split.
                value = ConfigurationManager.AppSettings[key].Trim();
                if (value != null)
                {
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }

            return false;
        }

        /// <summary>
        /// Each entry is split at the first separator only, so the value keeps any later ones;
        /// entries without a separator are skipped, and a repeated key throws, so null is returned
        /// for the whole set.
        /// </summary>
        public static Dictionary<string, string> GetValues(string[] values, char separator)
        {
            try
            {
                // Null or empty input returns null, not an empty dictionary.
                if (values != null && values.Length != 0)
                {
                    Dictionary<string, string> dicValue = new Dictionary<string, string>();
                    foreach (string t in values)
                    {
                        var tt = t.Split(new[] { separator }, 2);
                        if (tt != null && tt.Length > 1)
                        {
                            dicValue.Add(tt[0], tt[1]);
                        }
                    }

                    return dicValue;
                }
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }

            return null;
        }

        public static bool GetKeys(Dictionary<string, string> dic, string value, out IEnumerable<string> keys)
        {
            keys = null;
            try
            {
                if (dic != null && dic.Count > 0)
                {
                    // keys is a deferred LINQ query over dic: it runs only when enumerated and
                    // sees later changes to dic. Any exception at that point is not caught here.
                    // true means dic had entries, not that any key matched.
                    keys = dic.Where(n => n.Value == value).Select(n => n.Key);
                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }

            return false;
        }

        public static bool GetKeysByValues(string Key_Main, char separator1, char separator2, string value, out IEnumerable<string> keys)
        {
            keys = null;
            try
            {
                // Example: a setting "a:1,b:2" with separators ',' and ':' and value "1" yields
                // the key a. A missing setting gives GetValues a null array, so the method returns
                // false.
                var dic = GetValues(GetAppsettingValue(Key_Main, separator1), separator2);
                if (dic != null && dic.Count > 0)
                {
                    keys = dic.Where(n => n.Value == value).Select(n => n.Key);
                    return true;
                }
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }

            return false;
        }

        /// <summary>
        /// Looks up key in the "URL" setting, read as ';'-separated "name-url" pairs, and opens it
        /// with the shell. The pair is split at its first '-', so a URL may itself contain '-'.
        /// </summary>
        public static void GetURL(string key)
        {
            try
            {
                var dic = GetValues(GetAppsettingValue("URL", ';'), '-');
                if (dic != null && dic.Count > 0)
                {
                    string url = null;
                    if (dic.ContainsKey(key) && dic.TryGetValue(key, out url))
                    {
                        // url is handed to the shell, which opens it with the program registered
                        // for it; a failure to start is logged.
                        Process.Start(url);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }
        }
    }
}
