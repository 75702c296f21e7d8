/*
 * Drives a chart view. It loads candle or minute-trend series for the selected symbol from
 * IDataCenter into CandleSource, derives main and sub indicator series from it through
 * IndicatorHelper, and changes Draw after each rebuild. The constructor subscribes to DataChanged
 * and, through InitIndData, reads the default indicators and starts the first load. Later loads
 * come from the cycle, indicator, trend and multi-day commands and from matching DataChanged
 * events. MinuteTrend set to "分时" puts UpDateSource, MultiDayMinute and UpdateMainIndSource into
 * trend mode, while SelectionOptionType and SelectMultiDays pick which data key is fetched.
 * Selecting a symbol fetches its open and last close prices into per-symbol caches.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Configuration;
using System.Reflection;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using Torvavan.Models;
using Torvavan.Service;
using Torvavan.TradeEngine.Model;
using Torvavan.Common;
using System.Linq;
using System.Windows.Input;
using System.Threading.Tasks;
using Torvavan.Models.DBModels;

namespace Torvavan.ViewModel
{
   public class CandleViewModel : ViewModelBase
    {
        #region.Members
        /// <summary>
        /// Series currently charted; every indicator computation reads from it, and each candle,
        /// trend or multi-day load replaces it.
        /// </summary>
        private CandleLine candlesource;
        /// <summary>
        /// Cycle type used as the second part of candle keys "symbol_type" and matched against
        /// incoming Candle events; MinuteTrendCom sets it to "-1".
        /// </summary>
        private string selectionOptionType = "60S";

        /// <summary>
        /// 主图Bar列表
        /// </summary>

        private ObservableCollection<CandleLine> candlemainInd;
        /// <summary>
        /// 副图Bar列表
        /// </summary>
        private ObservableCollection<CandleLine> candlesubInd;

        /// <summary>
        /// 行情信息
        /// </summary>
        private OrderTrade stockInfo;
        /// <summary>
        /// Source of all chart series; its DataChanged event drives the reloads in
        /// Idatacenter_DataChanged.
        /// </summary>
        private IDataCenter idatacenter;

        /// <summary>
        /// True while the main indicator overlay is shown. SelectedMainInd_Com turns it off when
        /// the current indicator is picked again, and UpdateMainIndSource then yields an empty main
        /// series.
        /// </summary>
        private bool isVisibility = true;

        /// <summary>
        /// 当前报单价格
        /// </summary>
        private double closeprice;
        /// <summary>
        /// 今开盘
        /// </summary>
        private double openprice;
        private IHistoryDataServices iHistoryDataService;
        /// <summary>
        /// Caches filled by InitOpenAndClosePrice and keyed by symbol name, so the history service
        /// is asked once per symbol for each price.
        /// </summary>
        private readonly ConcurrentDictionary<string, double> closeCache = new ConcurrentDictionary<string, double>();
        private readonly ConcurrentDictionary<string, double> openCache = new ConcurrentDictionary<string, double>();
        #endregion
        /// <summary>
        /// Removing the handler before adding it keeps a single subscription. InitIndData ends by
        /// starting the first load, so both services must already be stored; a failure here is
        /// logged and does not stop construction.
        /// </summary>
        public CandleViewModel(IDataCenter idatacenter, IHistoryDataServices iHistoryDataService)
        {
            try
            {
                this.idatacenter = idatacenter;
                this.iHistoryDataService = iHistoryDataService;
                this.idatacenter.DataChanged -= Idatacenter_DataChanged;
                this.idatacenter.DataChanged += Idatacenter_DataChanged;
                InitIndData();
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        public double ClosePrice
        {
            get
            {
                return closeprice;
            }

            set
            {
                try
                {
                    Set(ref closeprice, value);
                    // Set raises PropertyChanged only when the value differs; the explicit raise
                    // after it notifies bindings even when the same price is assigned again.
                    RaisePropertyChanged(nameof(ClosePrice));
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }
        public double OpenPrice
        {
            get
            {
                return openprice;
            }

            set
            {
                try
                {
                    Set(ref openprice, value);
                    RaisePropertyChanged(nameof(OpenPrice));
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }
        /// <summary>
        /// Assigned from background tasks in UpDateSource and from the trend commands on the
        /// calling thread; a null value is stored, but the explicit raise is skipped for it.
        /// </summary>
        public CandleLine CandleSource
        {
            get
            {
                return candlesource;
            }

            set
            {
                try
                {
                    Set(ref candlesource, value);
                    if (value != null)
                    {
                        RaisePropertyChanged("CandleSource");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }


        /// <summary>
        /// 主图Bar列表
        /// </summary>
        public ObservableCollection<CandleLine> CandleMainInd
        {
            // Created empty on first read, so bindings never see null; every rebuild assigns a new
            // collection instead of editing the old one.
            get
            {
                if (candlemainInd == null)
                {
                    candlemainInd = new ObservableCollection<CandleLine>();
                }
                return candlemainInd;
            }

            private set
            {
                try
                {
                    Set(ref candlemainInd, value);
                    if (value != null)
                    {
                        RaisePropertyChanged(nameof(CandleMainInd));
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }



        private ObservableCollection<CandleLine> minuteTrendSource;
        public ObservableCollection<CandleLine> MinuteTrendSource
        {
            get
            {
                if (minuteTrendSource == null)
                {
                    minuteTrendSource = new ObservableCollection<CandleLine>();

                }
                return minuteTrendSource;
            }
            private set
            {
                try
                {
                    Set(ref minuteTrendSource, value);
                    if (value != null)
                    {
                        RaisePropertyChanged(nameof(MinuteTrendSource));
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }


        /// <summary>
        /// Redraw counter: the rebuild paths step it by one, up or down, so each step is a real
        /// change and raises PropertyChanged for Draw.
        /// </summary>
        private int _Draw = 0;
        public int Draw
        {
            get
            {
                return _Draw;
            }
            set
            {
                try
                {
                    Set(ref _Draw, value);
                    RaisePropertyChanged(nameof(Draw));
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        private int _selectDays = 0;
        /// <summary>
        /// Exclusive upper bound for multi-day trends: SelectMultiDays from 1 to 4 loads a
        /// multi-day series, and background prefetching stops before 5.
        /// </summary>
        private int MaxDays = 5;
        public int SelectMultiDays
        {
            get
            {
                return _selectDays;
            }
            set
            {
                try
                {
                    Set(ref _selectDays, value);
                    RaisePropertyChanged(nameof(SelectMultiDays));
                    // The field is stored before MultiDayMinute runs, because that method reads
                    // SelectMultiDays rather than its argument.
                    MultiDayMinute(value);
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }



            }
        }
        /// <summary>
        /// 副图Bar列表
        /// </summary>
        public ObservableCollection<CandleLine> CandleSubInd
        {
            get
            {
                if (candlesubInd == null)
                {
                    candlesubInd = new ObservableCollection<CandleLine>();

                }
                return candlesubInd;
            }
            private set
            {
                try
                {
                    Set(ref candlesubInd, value);
                    if (value != null)
                    {
                        RaisePropertyChanged(nameof(CandleSubInd));
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }



        /// <summary>
        /// 行情信息
        /// </summary>
        public OrderTrade StockInfo
        {
            get
            {
                return stockInfo;
            }

            set
            {
                stockInfo = value;
            }
        }
        symbols selectedsymbol;
        public symbols SelectedSymbolItem
        {
            get
            {
                // The getter creates a default symbols object on first read, so callers reading
                // SelectedSymbolItem never get null.
                if (selectedsymbol == null)
                {
                    selectedsymbol = new symbols();
                }
                return selectedsymbol;
            }
            set
            {
                try
                {
                    Set(ref selectedsymbol, value);
                    if (value != null)
                    {
                        // Choosing a symbol only refreshes OpenPrice and ClosePrice; this setter
                        // starts no chart reload.
                        InitOpenAndClosePrice();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        public string SelectionOptionType
        {
            get
            {
                return selectionOptionType;
            }
            set
            {
                try
                {
                    Set(ref selectionOptionType, value);
                    RaisePropertyChanged(nameof(SelectionOptionType));
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }
        risk_group_inc selectedcycle;
        public risk_group_inc SelectedCycleItem
        {
            get
            {
                if (selectedcycle == null)
                {
                    selectedcycle = new risk_group_inc();
                }
                return selectedcycle;
            }
            set
            {
                try
                {
                    Set(ref selectedcycle, value);
                    RaisePropertyChanged(nameof(SelectedCycleItem));
                    if (value != null)
                    {
                        // Clearing MinuteTrend leaves trend mode, so the reload takes the candle
                        // path. SelectionOptionType is set first because InitMainSource receives
                        // it as the cycle part of the key.
                        MinuteTrend = null;
                        SelectionOptionType = value.optionType;
                        UpDateSource();
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        IndicatorModel mainInd;
        public IndicatorModel MainInd
        {
            get
            {
                return mainInd;
            }

            set
            {
                try
                {
                    Set(ref mainInd, value);
                    if (value != null)
                    {
                        RaisePropertyChanged(nameof(MainInd));
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }
        IndicatorModel subInd;
        public IndicatorModel SubInd
        {
            get
            {
                return subInd;
            }

            set
            {
                try
                {
                    Set(ref subInd, value);
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }
        private string _minuteTrend;
        /// <summary>
        /// Mode flag: "分时" means the minute-trend view and null means candles. Several methods
        /// compare against this exact literal.
        /// </summary>
        public string MinuteTrend
        {
            get
            {
                return _minuteTrend;
            }
            set
            {
                try
                {
                    Set(ref _minuteTrend, value);
                    if (value != null)
                    {
                        RaisePropertyChanged(nameof(MinuteTrend));

                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }
        /// <summary>
        /// 主图切换 selelcted命令
        /// </summary>
        public ICommand SelectedMainInd_Com
        {
            get
            {
                // Each read of the property builds a new RelayCommand. Picking the indicator
                // already shown while it is visible hides it: the main series is emptied and Draw
                // rises. Any other pick creates a new IndicatorModel, makes it visible, recomputes
                // the series and lowers Draw.
                return new RelayCommand<string>(indName =>
                 {
                     try
                     {
                         if (MainInd.Name == indName && isVisibility)
                         {
                             isVisibility = false;
                             CandleMainInd = new System.Collections.ObjectModel.ObservableCollection<CandleLine>();

                             Draw = Draw + 1;
                             return;
                         }
                         isVisibility = true;
                         mainInd = new IndicatorModel(indName);
                         MainInd = mainInd;
                         UpdateMainIndSource();
                         Draw = Draw - 1;
                     }
                     catch (Exception ex)
                     {
                         Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                     }
                 });

            }
        }

        /// <summary>
        /// 副图切换Com命令
        /// </summary>
        public ICommand SelectedSubInd_Com
        {
            get
            {
                // Replaces the sub indicator and recomputes it from the current CandleSource;
                // exceptions from the computation are not caught in this command.
                return new RelayCommand<string>(indName =>
                {
                    subInd = new IndicatorModel(indName);
                    UpdateSubIndSource();
                    return;
                });

            }
        }


        /// <summary>
        /// 选择Cycle命令
        /// </summary>
        public ICommand SelecetedCycle_Com
        {
            get
            {
                return new RelayCommand<string>(cycleValue =>
                {
                    try
                    {
                        // Leaving trend mode first means any reload below takes the candle path.
                        MinuteTrend = null;

                        // The cycle value coming from the view is mapped to an option type through
                        // CycleHelper before it is used in keys.
                        SelectionOptionType = CycleHelper.GetoptionTypeByConfig(cycleValue); ;
                        // When the symbol view model's risk group list is null or empty, nothing
                        // is reloaded. Otherwise a group with the same option type goes through
                        // SelectedCycleItem, whose setter reloads; without one, the chart is
                        // reloaded directly for the new type.
                        if (ViewModelLocator.Instance.SymbolVM.LocationRiskGroupIncSource != null && ViewModelLocator.Instance.SymbolVM.LocationRiskGroupIncSource.Count > 0)
                        {
                            risk_group_inc riskgroup = ViewModelLocator.Instance.SymbolVM.LocationRiskGroupIncSource.ToList().Find(n => n.optionType == SelectionOptionType);

                            if (riskgroup == null)
                            {
                                UpDateSource(SelectedSymbolItem.symbolName, SelectionOptionType);
                            }
                            else
                            {
                                SelectedCycleItem = riskgroup;
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                    }


                });

            }
        }
        /// <summary>
        /// 分时
        /// </summary>
        public ICommand MinuteTrendCom
        {
            get
            {
                return new RelayCommand<string>(param =>
                {
                    try
                    {
                        // Trend mode is switched on before the loads, so UpdateMainIndSource below
                        // empties the main series.
                        MinuteTrend = "分时";
                        //生成分时图
                        CandleSource = idatacenter.GetData<CandleLine>(DataType.MinuteTrend, SelectedSymbolItem.symbolName);
                        // The candle chart's main indicator does not belong on the trend.
                        UpdateMainIndSource();
                        // Requests the one-day multi-day key, e.g. "X_1" for symbol X, in the
                        // background; its return value is discarded.
                        Task.Factory.StartNew(() =>
                        {
                            string key = SelectedSymbolItem.symbolName + "_" + 1;
                            idatacenter.GetData<CandleLine>(DataType.MultiMinuteTrend, key);
                        });
                        // With no trend data the sub series is emptied and SubInd is rebuilt with
                        // count 0. Otherwise the sub indicator is computed with the third argument
                        // true, unlike the false used in UpdateSubIndSource.
                        if (CandleSource == null || CandleSource.Count == 0)
                        {
                            CandleSubInd = new ObservableCollection<CandleLine>();
                            SubInd = new IndicatorModel(subInd.Name, CandleSubInd.Count);
                        }
                        else
                        {
                            CandleSubInd = IndicatorHelper.ComputeInd(subInd, CandleSource, true);
                            SubInd = new IndicatorModel(subInd.Name, CandleSubInd.Count);
                        }
                        // With type "-1", Candle events only match codes whose part after '_' is
                        // "-1", so candle updates stop reloading over the trend.
                        SelectionOptionType = "-1";

                        Draw = Draw - 1;

                    }
                    catch (Exception ex)
                    {
                        Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                    }
                });

            }
        }

        /// <summary>
        /// Acts only in trend mode. For symbol X and SelectMultiDays 2, key "X_2" is loaded
        /// synchronously and "X_3" is requested in the background; at 4 the prefetch is skipped
        /// because 5 is not below MaxDays. A value of 0 reloads the one-day trend, and 5 or more or
        /// a negative value does nothing.
        /// </summary>
        private void MultiDayMinute(int value)
        {
            try
            {
                if (MinuteTrend == "分时")
                {
                    if (SelectMultiDays > 0 && SelectMultiDays < MaxDays)
                    {
                        string key = SelectedSymbolItem.symbolName + "_" + SelectMultiDays;
                        //获取多日分时图
                        CandleSource = idatacenter.GetData<CandleLine>(DataType.MultiMinuteTrend, key);
                        // A null result skips the sub indicator and Draw. An empty result still
                        // goes through UpdateSubIndSource, which then clears the sub series.
                        if (CandleSource != null)
                        {
                            UpdateSubIndSource();

                            Draw = Draw + 1;
                        }
                        Task.Factory.StartNew(() =>
                        {
                            int days = SelectMultiDays + 1;
                            if (days < MaxDays)
                            {
                                string nextKey = SelectedSymbolItem.symbolName + "_" + days;
                                idatacenter.GetData<CandleLine>(DataType.MultiMinuteTrend, nextKey);
                            }
                        });

                    }
                    else if (SelectMultiDays == 0)
                    {
                        // Back to the one-day trend.
                        UpDateSource();
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Reads the AppSettings keys MainIndDefualt and SubIndDefualt and uses the segment after
        /// the first ':' as the indicator name. A missing key or a value without ':' throws, is
        /// logged, and skips the remaining reads.
        /// </summary>
        public void InitIndData()
        {
            try
            {
                string[] defaultInd = ConfigurationManager.AppSettings["MainIndDefualt"].Trim().Split(':');
                if (defaultInd != null)
                {
                    mainInd = new IndicatorModel(defaultInd[1]);
                }
                else
                {
                    mainInd = new IndicatorModel("MA");
                }

                string subindstr = ConfigurationManager.AppSettings["SubIndDefualt"].Trim();
                string[] indstr = subindstr.Split(':');
                if (subindstr != null)
                {
                    subInd = new IndicatorModel(indstr[1]);
                }
                else
                {
                    subInd = new IndicatorModel("MACD");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            // Outside the try, so the first load starts even when reading the defaults failed.
            UpDateSource();

        }
        /// <summary>
        /// Filters data-center notifications to the series on screen. Candle codes "symbol_type"
        /// must match the selected symbol and SelectionOptionType, MinuteTrend codes must equal the
        /// symbol name, and MultiMinuteTrend codes "symbol_days" must match the symbol and
        /// SelectMultiDays. Each match reloads through UpDateSource on a background task.
        /// </summary>
        private void Idatacenter_DataChanged(object sender, DataChangedEventArgs e)
        {
            try
            {
                if (SelectedSymbolItem == null)
                {
                    return;
                }
                if (e.DataType == DataType.Candle)
                {
                    // Candle codes without '_' are ignored.
                    string[] codeArray = e.StockCode.Split('_');
                    if (codeArray == null || codeArray.Length < 2)
                    {
                        return;
                    }
                    string symbolname = codeArray[0];
                    string symboltype = codeArray[1];
                    if (SelectionOptionType == symboltype && SelectedSymbolItem.symbolName == symbolname)
                    {
                        UpDateSource(SelectedSymbolItem.symbolName, SelectionOptionType);
                    }
                }
                else if (e.DataType == DataType.MinuteTrend)
                {
                    if (e.StockCode == SelectedSymbolItem.symbolName)
                    {
                        UpDateSource();
                    }

                }
                else if (e.DataType == DataType.MultiMinuteTrend)
                {
                    string[] codeArray = e.StockCode.Split('_');
                    // Multi-day keys have the form "symbol_days", for example "EURUSD_2".
                    if (codeArray != null && codeArray.Length > 1)
                    {
                        string symbolname = codeArray[0];
                        // A suffix that is not an integer makes int.Parse throw; the catch logs it
                        // and the event is dropped.
                        int days = int.Parse(codeArray[1]);
                        if (symbolname == SelectedSymbolItem.symbolName && days == SelectMultiDays)
                        {
                            // 多日分时
                            UpDateSource();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);

            }

        }

        /// <summary>
        /// Checks the field rather than the getter, so nothing loads before a symbol has been
        /// assigned; the getter would create an empty one.
        /// </summary>
        private void UpDateSource()
        {
            if (selectedsymbol == null)
            {
                return;
            }
            // SelectedCycleItem's getter supplies a default item when no cycle is selected.
            UpDateSource(SelectedSymbolItem.symbolName, SelectedCycleItem.optionType);
        }

        /// <summary>
        /// Runs on a background task, so callers return before the load finishes, and the bound
        /// collections and CandleSource are assigned from that task. Both indicator series are
        /// emptied first, so the view sees empty series until the new ones are computed.
        /// </summary>
        private void UpDateSource(string symbolName, string symbolType)
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    CandleMainInd = new ObservableCollection<CandleLine>();

                    CandleSubInd = new ObservableCollection<CandleLine>();
                    if (MinuteTrend == "分时")
                    {
                        DataType dataType;
                        string symbol;
                        // 0 days means the single-day trend keyed by the bare symbol name; N days
                        // uses key "symbol_N", e.g. 3 gives "X_3".
                        if (SelectMultiDays == 0)
                        {
                            dataType = DataType.MinuteTrend;
                            symbol = symbolName;
                        }
                        else
                        {
                            symbol = symbolName + "_" + SelectMultiDays;
                            dataType = DataType.MultiMinuteTrend;
                        }

                        CandleSource = idatacenter.GetData<CandleLine>(dataType, symbol);
                        // The main series stays empty in trend mode, so only the sub indicator is
                        // recomputed.
                        UpdateSubIndSource();

                    }
                    else
                    {
                        InitMainSource(symbolName, SelectionOptionType);
                        // Sub first, then main, both computed from the CandleSource just loaded.
                        UpdateSubIndSource();
                        UpdateMainIndSource();
                    }
                    // Reached only if nothing above threw, so a failed load leaves Draw unchanged.
                    Draw = Draw + 1;
                }
                catch (Exception ex)
                {
                    Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
                }




            });
        }

        /// <summary>
        /// Builds the key symbol + '_' + type, e.g. "X" and "60S" give "X_60S". An empty symbol
        /// name loads nothing and leaves CandleSource as it was.
        /// </summary>
        private void InitMainSource(string symbolName, string symbolType)
        {
            try
            {
                if (!string.IsNullOrEmpty(symbolName))
                {
                    string code = symbolName + '_' + symbolType;
                    CandleSource = idatacenter.GetData<CandleLine>(DataType.Candle, code);


                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Computes the main overlay from CandleSource only outside trend mode while it is visible;
        /// every other case, including no data, assigns an empty series. MainInd.Init receives the
        /// new series length on every path, which is 0 for the empty ones.
        /// </summary>
        private void UpdateMainIndSource()
        {
            try
            {
                if (MinuteTrend != "分时" && isVisibility)
                {
                    if (CandleSource != null && CandleSource.Count > 0)
                    {
                        CandleMainInd = IndicatorHelper.ComputeInd(mainInd, CandleSource, false);
                        MainInd.Init(CandleMainInd.Count);

                    }
                    else
                    {
                        CandleMainInd = new ObservableCollection<CandleLine>();
                        MainInd.Init(CandleMainInd.Count);
                    }
                }
                else
                {
                    CandleMainInd = new ObservableCollection<CandleLine>();
                    MainInd.Init(CandleMainInd.Count);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Recomputes the sub series and replaces SubInd with a model sized to it. With no data
        /// only the series is emptied, and SubInd keeps its previous size.
        /// </summary>
        private void UpdateSubIndSource()
        {
            try
            {
                if (CandleSource != null && CandleSource.Count > 0)
                {
                    CandleSubInd = IndicatorHelper.ComputeInd(subInd, CandleSource, false);
                    SubInd = new IndicatorModel(subInd.Name, CandleSubInd.Count);

                }
                else
                {
                    CandleSubInd = new ObservableCollection<CandleLine>();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Each price is fetched from the history service only when its cache lacks the symbol, so
        /// a symbol selected again reuses the first values. Both properties are then set from the
        /// caches on the background task.
        /// </summary>
        private void InitOpenAndClosePrice()
        {
            try
            {
                // The lookups run in the background, both for the symbol selected when they start.
                // Exceptions here are not caught by the surrounding try.
                var symbol = SelectedSymbolItem;
                Task.Factory.StartNew(() =>
                {
                    if (symbol == null)
                    {
                        return;
                    }
                    if (!openCache.ContainsKey(symbol.symbolName))
                    {
                        openCache[symbol.symbolName] = (double)iHistoryDataService.GetTodayOpenPrice(symbol.symbolName);
                    }
                    if (!closeCache.ContainsKey(symbol.symbolName))
                    {
                        closeCache[symbol.symbolName] = (double)iHistoryDataService.GetLastClosePrice(symbol.symbolName);
                    }
                    OpenPrice = openCache[symbol.symbolName];
                    ClosePrice = closeCache[symbol.symbolName];
                });

            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }


        }
    }
}
