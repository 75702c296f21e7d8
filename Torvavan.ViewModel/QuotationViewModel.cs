/*
 * Maintains the quote board. At construction it fills Quotations from the symbol service, then
 * initializes the quote service and listens for its messages. Each message replaces the matching
 * row with a new QuotationModel whose ChangeType records whether the price rose or fell. When the
 * symbol is the one selected in the chart view model, the message also replaces SelectedQuotation.
 * Row replacement is marshalled to the WPF dispatcher because the collection is bound to the view,
 * and messages arriving while the board is empty are kept per symbol in _socketCache.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Windows;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using Torvavan.Common;
using Torvavan.Service;
using Torvavan.Models;
using Torvavan.TradeEngine.Model;
using System.Reflection;

namespace Torvavan.ViewModel
{
    /// <summary>
    /// 报价模块 ViewModel
    /// </summary>
    public class QuotationViewModel : ViewModelBase
    {
        /// <summary>
        /// Latest tick per symbol received while Quotations is empty; a later tick for the same
        /// symbol overwrites the earlier one.
        /// </summary>
        private readonly ConcurrentDictionary<string, QuotationModel> _socketCache = new ConcurrentDictionary<string, QuotationModel>();
        #region.Private Member
        /// <summary>
        /// 本地交易
        /// </summary>
        private ISymbolService iSymbolService;
        /// <summary>
        /// 报价服务
        /// </summary>
        private IQuotationService iQuotesService;
        /// <summary>
        /// 报价单列表
        /// </summary>
        ObservableCollection<QuotationModel> _quotations;
        /// <summary>
        /// 选中的报价项
        /// </summary>
        private QuotationModel _selectedQuotation;
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public QuotationViewModel(ISymbolService iSymbolService, IQuotationService iQuotesService)
        {
            // Init runs before the quote service is initialized and subscribed, so the board
            // normally has rows when the first messages are handled. If iQuotesService.Init
            // throws, the handler is never attached and only the log records it.
            try
            {
                this.iSymbolService = iSymbolService;
                Init();
                this.iQuotesService = iQuotesService;
                this.iQuotesService.Init();
                // Removing the handler before adding it keeps one subscription.
                iQuotesService.MessageReceived -= IQuotesService_MessageReceived;
                iQuotesService.MessageReceived += IQuotesService_MessageReceived;
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void IQuotesService_MessageReceived(object sender, SocketResult e)
        {
            try
            {
              
                if (e != null)
                {
                    IQuotesService_OnDataChangedEvent(e);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 报价数据到达事件
        /// </summary>
        private void IQuotesService_OnDataChangedEvent(SocketResult res)
        {
            try
            {
                if (res == null)
                {
                    return;
                }
                // Linear search by StockCode: only the first matching row is replaced, and a tick
                // for a symbol with no row is dropped. Rows are replaced rather than edited, so
                // the collection raises a Replace change for bindings.
                if (Quotations.Count > 0)
                {
                    for (int i = 0; i < Quotations.Count; i++)
                    {
                        if (Quotations[i].StockCode == res.SymbolName)
                        {
                            QuotationModel newRow = new QuotationModel
                            {
                                CurrentPrice = (float)res.CurrentPrice,
                                CurrentTime = res.CurrentTime,
                                StockCode = res.SymbolName,
                                StockName = Quotations[i].StockName
                            };
                            // ChangeType is -1 when the new price is lower than the row's and 1
                            // when it is higher; it keeps the new model's default when the price
                            // is equal. For example, 10.5 after 10.2 gives 1.
                            if (Quotations[i].CurrentPrice > res.CurrentPrice)
                            {
                                newRow.ChangeType = -1;
                            }
                            if (Quotations[i].CurrentPrice < res.CurrentPrice)
                            {
                                newRow.ChangeType = 1;
                            }
                            lock (Quotations)
                            {
                                // Dispatcher.Invoke runs the replacement on the UI thread and
                                // waits for it, so the captured index i still names the matched
                                // row.
                                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                                         {
                                             Quotations[i] = newRow;
                                         });

                            }
                            break;
                        }
                    }
                    // The selected quote is rebuilt from the tick alone, without StockName or
                    // ChangeType, and is assigned through the setter so bindings are notified.
                    if (ViewModelLocator.Instance.CandleVM.SelectedSymbolItem != null && res.SymbolName == ViewModelLocator.Instance.CandleVM.SelectedSymbolItem.symbolName)
                    {
                        _selectedQuotation = new QuotationModel
                        {
                            StockCode = res.SymbolName,
                            CurrentPrice = (float)res.CurrentPrice,
                            CurrentTime = res.CurrentTime
                        };
                        SelectedQuotation = _selectedQuotation;
                    }
                }
                else
                {
                    // Ticks that arrive before the board has rows are only stored here, each with
                    // ChangeType 1.
                    _socketCache[res.SymbolName] = new QuotationModel
                    {
                        ChangeType = 1,
                        CurrentPrice = (float)res.CurrentPrice,
                        CurrentTime = res.CurrentTime,
                        StockCode = res.SymbolName
                    };
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        #region.Public Member
        /// <summary>
        /// 报价单列表
        /// </summary>
        public ObservableCollection<QuotationModel> Quotations
        {
            // Created empty on first read, so readers, including the tick handler, never see null;
            // after a failed Init the next read creates an empty board.
            get
            {
                if (_quotations == null)
                {
                    _quotations = new ObservableCollection<QuotationModel>();
                }
                return _quotations;
            }
            set
            {
                try
                {
                    Set(ref _quotations, value);
                    if (value != null)
                    {
                        RaisePropertyChanged(nameof(Quotations));
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        /// <summary>
        /// 选中的报价项
        /// </summary>
        public QuotationModel SelectedQuotation
        {
            get
            {
                return _selectedQuotation;
            }
            set
            {
                try
                {
                    Set(ref _selectedQuotation, value);
                    if (value != null)
                    {
                        RaisePropertyChanged(nameof(SelectedQuotation));
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }


        public string SelectedQuotationImg { get; set; }




        #endregion
        /// <summary>
        /// 初始报价单
        /// </summary>
        public void Init()
        {
            try
            {
                // Each displayed symbol becomes a row with ChangeType 1, StockName taken from
                // cnName and StockCode from symbolName.
                var res = iSymbolService.QueryDisplaySymbols();

                if (res.Success)
                {
                    if (res.Data != null)
                    {
                        _quotations = new ObservableCollection<QuotationModel>();

                        foreach (symbols item in res.Data)
                        {
                            _quotations.Add(new QuotationModel
                            {
                                StockName = item.cnName,
                                CurrentTime = item.curretTime,
                                CurrentPrice = item.currentPrice,
                                ChangeType = 1,
                                StockCode = item.symbolName
                            });
                        }
                        // The field already holds the new list, so Set finds no change; the
                        // setter's explicit RaisePropertyChanged is what tells bindings the board
                        // was replaced.
                        Quotations = _quotations;
                    }
                }
                else
                {
                    // Assigning null makes the next Quotations read create an empty list; a
                    // successful query with null Data leaves the board unchanged.
                    Quotations = null;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }

        }


    }

}
