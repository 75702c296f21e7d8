/*
 * Holds one stock quote for data binding, raising PropertyChanged when the price, time or change
 * direction is set; StockID, StockName and StockCode raise no notification.
 */
using System;
using System.ComponentModel;

namespace Torvavan.Models {
    /// <summary>
    /// 报价的数据模型
    /// </summary>
    public class QuotationModel : INotifyPropertyChanged {
        /// <summary>Key</summary>
        public int StockID { get; set; }
        /// <summary>商品名称，用于显示</summary>
        public string StockName { get; set; }
        /// <summary>当前价格</summary>
        public float? CurrentPrice { get { return currentPrice; } set { currentPrice = value; OnPropertyChanged(nameof(CurrentPrice)); } }
        private float? currentPrice;
        /// <summary>更新时间</summary>
        public DateTime? CurrentTime { get { return currentTime; } set { currentTime = value; OnPropertyChanged(nameof(CurrentTime)); } }
        private DateTime? currentTime;
        /// <summary>关联关键字，用于通过股票代码查询报价</summary>
        public string StockCode { get; set; }
        /// <summary>变化方向（0为下跌，1为上涨）</summary>
        public int ChangeType { get { return changeType; } set { changeType = value; OnPropertyChanged(nameof(ChangeType)); } }
        private int changeType;

        /// <summary>
        /// Raised by every setter of the notifying properties, even when the new value equals the
        /// old one.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call makes raising safe when nothing has subscribed; nameof
            // keeps each property name in step with renames.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
