/*
 * Static helpers that turn cycle option strings into history request parameters. They give a
 * minute count, a Periodicity from the history service's types, and a lookup in the optionType app
 * setting. Each method logs any exception and falls back to a default instead of throwing.
 */
using Torvavan.Common;
using Torvavan.Service.HistoryDataServiceRef;
using System;
using System.Reflection;

namespace Torvavan.Service
{
    public class CycleHelper
    {
        public static string GetoptionTypeByConfig(string key)
        {
            // Stays null when the parsed setting has no entries or when the lookup throws.
            string result = null;
            try
            {
                //从配置获取
                var dicoptionType = ConfigHelper.GetValues(ConfigHelper.GetAppsettingValue("optionType", ';'), ':');

                if (dicoptionType != null && dicoptionType.Count > 0)
                {
                    result = dicoptionType[key];
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return result;
        }


        /// <summary>
        /// 周期转换
        /// 1，3，5，15，30，60，240，1440
        /// 得到对应的分钟数，其余为1
        /// </summary>
        public static int CycleValueTranslate(string option)
        {
            // Any value outside the eight listed strings keeps the default of 1; this includes
            // null and "4H". For example, "240" gives 240 and "2" gives 1.
            var result = 1;

            try
            {
                switch (option)
                {
                    case "1": result = 1; break;
                    case "3": result = 3; break;
                    case "5": result = 5; break;
                    case "15": result = 15; break;
                    case "30": result = 30; break;
                    case "60": result = 60; break;
                    case "240": result = 240; break;
                    case "1440": result = 1440; break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }



            return result;
        }

        public static Periodicity CycleTypeTranslate(string option)
        {
            // Only "4H" and "1D" select Hourly and Daily. Every other string, such as "15" or
            // null, yields Minutely.
            var result = Periodicity.Minutely;

            try
            {
                switch (option)
                {
                    case "4H": result = Periodicity.Hourly; break;
                    case "1D": result = Periodicity.Daily; break;
                    default: result = Periodicity.Minutely; break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }

            return result;
        }
    }
}
