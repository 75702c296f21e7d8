/*
 * Code-behind for a news control. Its calendar size-change handler does no layout work in its
 * body. Any exception raised there would be logged with the method name and not rethrown.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Torvavan.Common;
using Torvavan.Models;
using Torvavan.ViewModel;

namespace ObtaRio
{
    /// <summary>
    /// NewsUC.xaml 的交互逻辑
    /// </summary>
    public partial class NewsUC : UserControl
    {
        public NewsUC()
        {
            InitializeComponent();
        }
        #region 调整财经日历布局
        /// <summary>
        /// 调整财经日历布局
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void calender_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion
    }
}
