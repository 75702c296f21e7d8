using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Torvavan.Common
{
    /// <summary>
    /// 指标库
    /// </summary>
    public class IndicatorContexts
    {
        #region 字段
        /// <summary>
        /// 字典集合
        /// </summary>
        Dictionary<string, IIndicator> dicIndicator = new Dictionary<string, IIndicator>();
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public IndicatorContexts()
        {
            // Registers every concrete class in the Torvavan.Common.Indicators namespace whose name
            // ends in "Indicator", so a new indicator only needs that name and namespace. Any
            // failure stops registration of the rest.
            try
            {
                //添加指标集合
                foreach (var n in System.Reflection.Assembly.GetExecutingAssembly().GetTypes()
                    .Where(n => n.Namespace == "Torvavan.Common.Indicators"
                        && n.IsClass
                        && !n.IsAbstract
                        && n.Name.EndsWith("Indicator")
                    ))
                {
                    // A class that does not implement IIndicator becomes null and Add then throws,
                    // ending the loop.
                    Add(System.Activator.CreateInstance(n) as IIndicator);
                }
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
            }
        }
        #endregion
        #region 方法

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="indicator"></param>
        void Add(IIndicator indicator)
        {
            // Indexed assignment means a later indicator with the same ID replaces the earlier
            // one.
            dicIndicator[indicator.ID] = indicator;
        }

        /// <summary>
        /// 计算
        /// </summary>
        /// <param name="indkey"></param>
        /// <param name="data"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public double[][] Compute(string indkey, IndicatorDatas data, double[] args = null)
        {
            // An unregistered indkey throws KeyNotFoundException to the caller.
            return dicIndicator[indkey].Compute(data, args);
        }
        #endregion
    }
}
