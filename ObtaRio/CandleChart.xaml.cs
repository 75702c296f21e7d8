/*
 * Draws a price chart inside a WPF user control. It shows bars from a CandleLine source in candle,
 * solid-candle, USA-line or tower style, or a minute-trend price line with its average. On top of
 * that it adds MA or BOLL overlay lines, a price grid with labels, value and time tips, a
 * crosshair popup, drag-selected area statistics, and arrow-key zoom and scroll. Bars flow from
 * CandleSource into DrawingCandleData, a window bounded by the absolute serials StartXSer and
 * EndXSer, and MAIndSource is cut to the same window. InitDrawing then derives the price range,
 * row step and pixel scales, and Drawing paints keyed visuals on mainCanvas, while FocusCanvas
 * holds the crosshair and selection rectangle. The flags isAreaZoom, isUpOrDownKeyDown and
 * isRightOrLeftKeydown decide whether a data update keeps the user's window or snaps back to the
 * newest bars.
 */
using Torvavan.Common;
using Torvavan.Models;
using ObtaRio.ChartUC;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ObtaRio
{
    /// <summary>
    /// CandleChart.xaml 的交互逻辑
    /// </summary>
    public partial class CandleChart : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Cached from mainCanvas's actual size by the two init methods. The drawing methods test
        /// these for zero instead of rereading the canvas, so they stay 0 until InitDrawing has run
        /// on a loaded control with a nonzero size.
        /// </summary>
        double CanvasWidth, CanvasHeight;
        /// <summary>
        /// Both init methods set these to 0 and 10. offsetX shifts the grid lines and their price
        /// labels sideways.
        /// </summary>
        double offsetX, offsetY;
        /// <summary>
        /// Number of horizontal grid rows: 8 when the canvas is taller than 720 px, otherwise 6. It
        /// is 0 until the first init, and GetRowHeightAndValue does nothing while it is 0.
        /// </summary>
        int Rows_top = 0;
        /// <summary>
        /// RowsValue_top is the price covered by one grid row. The grid loop steps down from
        /// MaxPrice_topDrawing by this amount for each interior line.
        /// </summary>
        double RowsHeight_top = 0, RowsValue_top = 0;
        /// <summary>
        /// MaxPrice_top and MinPrice_top hold the raw price range of the visible window, widened by
        /// overlay values. MaxPrice_topDrawing is the price drawn at y = 0, and MaxDif_top is the
        /// price span that the whole canvas height represents. Pixel y for a price is computed as
        /// |price - MaxPrice_topDrawing| * PerPriceHeight.
        /// </summary>
        double MaxPrice_top = 0, MaxPrice_topDrawing = 0, MinPrice_top = 0, MaxDif_top = 0;


        /// <summary>
        /// Set in minute-trend mode to the earliest and latest times among the drawn points.
        /// </summary>
        DateTime startTime, endTime;
        private static readonly DependencyProperty OpenProperty = DependencyProperty.Register("Open", typeof(string), typeof(CandleChart), new PropertyMetadata("----"));

        /// <summary>
        /// A change of StockName or StockCycle runs OnProductChanged, which only clears zoom flags.
        /// It neither reloads nor redraws, so the new data appears through the next collection
        /// change or IsDraw change.
        /// </summary>
        public static readonly DependencyProperty StockNameProperty = DependencyProperty.Register("StockName", typeof(string), typeof(CandleChart), new PropertyMetadata("----", OnProductChanged));

        public static readonly DependencyProperty StockCodeProperty = DependencyProperty.Register("StockCode", typeof(string), typeof(CandleChart), new PropertyMetadata("----"));

        /// <summary>
        /// Defaults to an empty string. It shares the product-change callback with StockName.
        /// </summary>
        public static readonly DependencyProperty StockCycleProperty = DependencyProperty.Register("StockCycle", typeof(string), typeof(CandleChart), new PropertyMetadata("", OnProductChanged));

        /// <summary>
        /// LastPrice, HighPrice and LowPrice are written by the init methods from the source's last
        /// close and the window's extremes. All three drop to 0 when there is no data to draw.
        /// </summary>
        public static readonly DependencyProperty LastPriceProperty = DependencyProperty.Register("LastPrice", typeof(double), typeof(CandleChart));

        public static readonly DependencyProperty OpenPriceProperty = DependencyProperty.Register("OpenPrice", typeof(double), typeof(CandleChart));

        public static readonly DependencyProperty HighPriceProperty = DependencyProperty.Register("HighPrice", typeof(double), typeof(CandleChart));

        public static readonly DependencyProperty LowPriceProperty = DependencyProperty.Register("LowPrice", typeof(double), typeof(CandleChart));

        /// <summary>
        /// Pixels per serial slot. A bar's left edge is at (XSerial - StartXSer) * PerPointWidth,
        /// and mouse X is turned back into a slot index with the same width.
        /// </summary>
        public static readonly DependencyProperty PerPointWidthProperty = DependencyProperty.Register("PerPointWidth", typeof(double), typeof(CandleChart), new PropertyMetadata(1.0));

        /// <summary>
        /// Pixels per unit of price, computed as canvas height divided by MaxDif_top.
        /// </summary>
        public static readonly DependencyProperty PerPriceHeightProperty = DependencyProperty.Register("PerPriceHeight", typeof(double), typeof(CandleChart), new PropertyMetadata(1.0));

        /// <summary>
        /// Absolute serial under the crosshair. It is set by mouse moves in crosshair mode and by
        /// the Left and Right keys.
        /// </summary>
        public static readonly DependencyProperty MousePositionProperty = DependencyProperty.Register("MousePosition", typeof(int), typeof(CandleChart), new PropertyMetadata(0));

        /// <summary>
        /// Text shown in the title line in candle mode. The chart-style menu overwrites it with the
        /// header of the clicked item.
        /// </summary>
        public static readonly DependencyProperty MainLineTypeStrProperty = DependencyProperty.Register("MainLineTypeStr", typeof(string), typeof(CandleChart), new PropertyMetadata("实心线"));

        /// <summary>
        /// Acts as a redraw trigger. Any change of its value, whatever the number, runs the full
        /// pipeline in OnIsDrawChanged. Assigning the value it already holds triggers nothing,
        /// because WPF calls the callback only when the value actually changes.
        /// </summary>
        public int IsDraw
        {
            get { return (int)GetValue(IsDrawProperty); }
            set { SetValue(IsDrawProperty, value); }
        }
        public static readonly DependencyProperty IsDrawProperty = DependencyProperty.Register("IsDraw", typeof(int), typeof(CandleChart), new PropertyMetadata(0, OnIsDrawChanged));

        /// <summary>
        /// Incremented on each IsDraw-triggered redraw, so a binding can observe that a redraw
        /// happened.
        /// </summary>
        public int DrawFlg
        {
            get { return (int)GetValue(DrawFlgProperty); }
            set { SetValue(DrawFlgProperty, value); }
        }
        public static readonly DependencyProperty DrawFlgProperty = DependencyProperty.Register("DrawFlg", typeof(int), typeof(CandleChart), new PropertyMetadata(0));

        /// <summary>
        /// In minute-trend mode the Up and Down keys change this value within 0..MaxDays - 1. No
        /// change callback is registered for it here.
        /// </summary>
        public int SelectMultiDays
        {
            get { return (int)GetValue(SelectMultiDaysProperty); }
            set { SetValue(SelectMultiDaysProperty, value); }
        }
        public static readonly DependencyProperty SelectMultiDaysProperty = DependencyProperty.Register("SelectMultiDays", typeof(int), typeof(CandleChart), new PropertyMetadata(0));

        public bool IsClear
        {
            get { return (bool)GetValue(IsClearProperty); }
            set { SetValue(IsClearProperty, value); }
        }
        public static readonly DependencyProperty IsClearProperty = DependencyProperty.Register("IsClear", typeof(bool), typeof(CandleChart), new PropertyMetadata(false));


        public string StockName
        {
            get { return (string)GetValue(StockNameProperty); }
            set { SetValue(StockNameProperty, value); }
        }

        public string StockCode
        {
            get { return (string)GetValue(StockCodeProperty); }
            set { SetValue(StockCodeProperty, value); }
        }

        public string StockCycle
        {
            get { return (string)GetValue(StockCycleProperty); }
            set { SetValue(StockCycleProperty, value); }
        }

        /// <summary>
        /// When this equals the minute-trend string, the whole series is drawn as a line. In that
        /// mode zoom, scroll and area zoom are ignored, and the Up and Down keys change
        /// SelectMultiDays instead.
        /// </summary>
        public string MinuteTrend
        {
            get { return (string)GetValue(MinuteTrendProperty); }
            set { SetValue(MinuteTrendProperty, value); }
        }
        public static readonly DependencyProperty MinuteTrendProperty = DependencyProperty.Register("MinuteTrend", typeof(string), typeof(CandleChart), new PropertyMetadata(null, OnMinuteTrendChanged));


        /// <summary>
        /// Shared by StockName and StockCycle. It leaves the arrow-key flags and the window bounds
        /// untouched, so if those flags are set, the next GetDrawingData still keeps the current
        /// span.
        /// </summary>
        private static void OnProductChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var kline = (CandleChart)d;
            // A new product or cycle drops zoom state, so the next data load shows the newest bars
            // again.
            kline.isScrollChanged = false;
            kline.isAreaZoom = false;

        }
        private static void OnIsDrawChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                var kline = (CandleChart)d;
                // The visible window must be rebuilt before the MA lines, because GetMADrawingData
                // filters by the StartXSer and EndXSer set here. Scales are then recomputed before
                // drawing.
                kline.GetDrawingData(); kline.GetMADrawingData();

                // DrawFlg is bumped before painting, so a listener sees it change even when
                // InitDrawing and Drawing return early because the control is not loaded yet.
                kline.DrawFlg++; kline.InitDrawing(); kline.Drawing();

            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }
        /// <summary>
        /// Only switches which label is visible, minTxt or cycleTxt. It rebuilds no data and
        /// redraws nothing.
        /// </summary>
        private static void OnMinuteTrendChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                CandleChart kline = (CandleChart)d;
                // The comparison is exact. Null or any other text shows the cycle label instead.
                if (e.NewValue != null && e.NewValue.ToString().Equals("分时"))
                {
                    kline.minTxt.Text = kline.MinuteTrend;
                    kline.cycleTxt.Visibility = Visibility.Collapsed;
                    kline.minTxt.Visibility = Visibility.Visible;
                }
                else
                {
                    kline.minTxt.Visibility = Visibility.Collapsed;
                    kline.cycleTxt.Visibility = Visibility.Visible;
                }

            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Returns null when no source has been set, so callers test for null before reading Count.
        /// </summary>
        public CandleLine CandleSource
        {
            get
            {
                object value = GetValue(CandleSourceProperty);
                if (value == null)
                {
                    return null;
                }
                return (CandleLine)value;
            }

            set
            { SetValue(CandleSourceProperty, value); }
        }
        /// <summary>
        /// The change callback only moves the CollectionChanged handler from the old source to the
        /// new one. Neither the window nor the drawing is rebuilt at that moment.
        /// </summary>
        public static readonly DependencyProperty CandleSourceProperty =
            DependencyProperty.Register("CandleSource", typeof(CandleLine), typeof(CandleChart), new PropertyMetadata(null, OnCandleSourceChanged));


        private static void OnCandleSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

            try
            {
                if (e.NewValue != null || e.OldValue != null)
                {
                    // Handlers move from the old source to the new one; either may be null.
                    INotifyCollectionChanged newValue = (CandleLine)e.NewValue;
                    INotifyCollectionChanged oldValue = (CandleLine)e.OldValue;
                    if (newValue != null)
                    {
                        // CandleLine converts implicitly to INotifyCollectionChanged, so each
                        // collection change on the new source reaches CandleDataCollectionChanged.
                        newValue.CollectionChanged += (((CandleChart)d).CandleDataCollectionChanged);
                    }
                    if (oldValue != null)
                    {
                        oldValue.CollectionChanged -= (((CandleChart)d).CandleDataCollectionChanged);
                    }
                }
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }


        /// <summary>
        /// This only rebuilds the visible window. Nothing is redrawn here.
        /// </summary>
        private void CandleDataCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

            GetDrawingData();
        }
        /// <summary>
        /// Picks the visible serial window and builds DrawingCandleData from it. Every call in this
        /// control uses the default of 100 bars. With a null source the canvas is cleared and
        /// DrawingCandleData keeps its old value. With an empty source it becomes an empty line.
        /// </summary>
        private void GetDrawingData(int defaultPoints = 100)
        {

            try
            {
                if (this.CandleSource == null)
                {
                    mainCanvas.ClearAll();
                    return;
                }
                // This serializes only against other code that locks the same CandleSource
                // instance.
                lock (this.CandleSource)
                {
                    if (this.CandleSource.Count != 0)
                    {
                        // Candle mode keeps a window of the series; minute-trend mode below shows
                        // the whole series.
                        if (this.MinuteTrend != "分时")
                        {
                            // If the view already ends on the newest bar, a live update clears the
                            // area-zoom flag so the window follows new data again.
                            if (EndXSer == CandleSource[CandleSource.Count - 1].XSerial)//当数据更新时 如果是最新数据时  恢复显示 最大数据
                            {
                                isAreaZoom = false;
                            }
                            // While area zoom is active, the bounds stay as the user chose them
                            // and only the filtered copy below is rebuilt.
                            if (!isAreaZoom)
                            {
                                // Read the current span before EndXSer moves. After arrow-key zoom
                                // or scroll the span is kept, so a view of 380..480 becomes
                                // 381..481 when bar 481 arrives.
                                int xser = EndXSer - StartXSer;
                                EndXSer = CandleSource[CandleSource.Count - 1].XSerial;
                                if (isUpOrDownKeyDown || isRightOrLeftKeydown)//缩放后 每次更新要保证缩放倍数不变
                                {
                                    StartXSer = EndXSer - xser;
                                }
                                else
                                {
                                    // Example: with the newest serial at 250 and defaultPoints
                                    // 100, the window becomes 150..250. With the newest at 60 it
                                    // falls to 0, and the next check moves it to the first serial
                                    // actually present.
                                    StartXSer = (EndXSer - defaultPoints) <= 0 ? 0 : (EndXSer - defaultPoints);//更新数据时需要强制重置起始序号 只保留指定数据 否则当数据量大的时候 绘制缓慢
                                }
                                if (StartXSer <= 0)
                                {
                                    StartXSer = CandleSource[0].XSerial;
                                }
                            }
                            // The visible subset is a filtered copy, inclusive at both ends.
                            // Changes to CandleSource do not reach the drawn data until this runs
                            // again.
                            CandleLine candle = new CandleLine(new ObservableCollection<CandlePoint>(CandleSource.ToList().FindAll(n => n.XSerial >= StartXSer && n.XSerial <= EndXSer)));
                            DrawingCandleData = candle;
                        }
                        else
                        {
                            // Minute-trend mode ignores every zoom and scroll flag and always
                            // shows the whole series.
                            isAreaZoom = false; isUpOrDownKeyDown = false; isRightOrLeftKeydown = false; isScrollChanged = false;
                            StartXSer = CandleSource[0].XSerial; EndXSer = CandleSource[CandleSource.Count - 1].XSerial;
                            // DrawingCandleData is the source object itself here, not a copy, so
                            // the drawing code sees later changes to CandleSource directly.
                            DrawingCandleData = CandleSource;//分时直接显示全部数据
                        }

                    }
                    else
                    {
                        // An empty line, rather than null, lets the later steps treat "no data" as
                        // Count 0.
                        DrawingCandleData = new CandleLine();
                    }
                }
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }

        }

        public ObservableCollection<CandleLine> SubIndSource
        {
            get
            { return (ObservableCollection<CandleLine>)GetValue(SubIndSourceProperty); }

            set
            { SetValue(SubIndSourceProperty, value); }
        }
        public static readonly DependencyProperty SubIndSourceProperty =
            DependencyProperty.Register("SubIndSource", typeof(ObservableCollection<CandleLine>), typeof(CandleChart), new PropertyMetadata());


        /// <summary>
        /// Holds the overlay lines for MA or BOLL. Setting it does not redraw; GetMADrawingData
        /// reads it on the next redraw or keyboard window change.
        /// </summary>
        public ObservableCollection<CandleLine> MAIndSource
        {
            get { return (ObservableCollection<CandleLine>)GetValue(MAIndSourceProperty); }
            set
            { SetValue(MAIndSourceProperty, value); }
        }
        public static readonly DependencyProperty MAIndSourceProperty =
            DependencyProperty.Register("MAIndSource", typeof(ObservableCollection<CandleLine>), typeof(CandleChart), new PropertyMetadata(null));


        /// <summary>
        /// When BOLLIndSource gets a non-null value, the overlays are recut and the chart is
        /// rescaled and repainted. The new value itself is only tested for null; the recut reads
        /// MAIndSource.
        /// </summary>
        public static readonly DependencyProperty BOLLIndSourceProperty =
            DependencyProperty.Register("BOLLIndSource", typeof(ObservableCollection<CandleLine>), typeof(CandleChart), new PropertyMetadata(null, OnBollIndSourceChanged));
        private static void OnBollIndSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                if (e.NewValue != null)
                {
                    var candle = (CandleChart)d;
                    candle.GetMADrawingData();
                    candle.InitDrawing();
                    candle.Drawing();
                }
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }
        /// <summary>
        /// Defaults to LineType.CandleLine_Soild. A change repaints with the current window and
        /// does not rebuild it.
        /// </summary>
        public static readonly DependencyProperty CandleTypeProperty =
            DependencyProperty.Register("CandleType", typeof(LineType), typeof(CandleChart), new PropertyMetadata(LineType.CandleLine_Soild, OnCandleLineTypeChanged));


        /// <summary>
        /// Reference close used by the popup and as the base for the area amplitude.
        /// AreaCountingChanged sets it to the first open of the whole source when it is 0.
        /// </summary>
        public static readonly DependencyProperty ClosePriceProperty = DependencyProperty.Register("ClosePrice", typeof(double), typeof(CandleChart));

        /// <summary>
        /// StartXSer and EndXSer are the absolute serial bounds of the visible window, inclusive at
        /// both ends. StartXSer is also the origin of pixel X, because every drawing call subtracts
        /// it.
        /// </summary>
        public static readonly DependencyProperty StartXSerProperty = DependencyProperty.Register("StartXSer", typeof(int), typeof(CandleChart), new PropertyMetadata());

        public static readonly DependencyProperty EndXSerProperty = DependencyProperty.Register("EndXSer", typeof(int), typeof(CandleChart), new PropertyMetadata());

        /// <summary>
        /// The bars currently drawn. In candle mode this is a filtered copy; in minute-trend mode
        /// it is the source itself.
        /// </summary>
        private static readonly DependencyProperty DrawingCandleDataProperty = DependencyProperty.Register("DrawingCandleData", typeof(CandleLine), typeof(CandleChart), new PropertyMetadata());

        /// <summary>
        /// The list shown as the indicator title row. GetTitleSource replaces it as a whole.
        /// </summary>
        public static readonly DependencyProperty IndTitleSourceProperty =
             DependencyProperty.Register("IndTitleSource", typeof(List<IndTitleModel>), typeof(CandleChart), new PropertyMetadata());

        public static readonly DependencyProperty IndConfigProperty =
            DependencyProperty.Register("IndConfig", typeof(IndicatorModel), typeof(CandleChart), new PropertyMetadata());

        /// <summary>
        /// Its Name, "MA" or "BOLL", chooses how the title row labels the overlay lines. When it is
        /// null, no overlay titles are built.
        /// </summary>
        public static readonly DependencyProperty MainIndConfigProperty =
            DependencyProperty.Register("MainIndConfig", typeof(IndicatorModel), typeof(CandleChart), new PropertyMetadata());

        public ObservableCollection<CandleLine> IndSource
        {
            get
            { return (ObservableCollection<CandleLine>)GetValue(IndSourceProperty); }

            set
            { SetValue(IndSourceProperty, value); }
        }
        public static readonly DependencyProperty IndSourceProperty =
            DependencyProperty.Register("IndSource", typeof(ObservableCollection<CandleLine>), typeof(CandleChart), new PropertyMetadata());

        /// <summary>
        /// GetTitleSource overwrites this with the MA periods whenever the main indicator is MA.
        /// </summary>
        public static readonly DependencyProperty ArgsParamProperty =
            DependencyProperty.Register("ArgsParam", typeof(double[]), typeof(CandleChart), new PropertyMetadata());

        public int StartXSer
        {
            get { return (int)GetValue(StartXSerProperty); }
            set { SetValue(StartXSerProperty, value); }
        }

        public int EndXSer
        {
            get { return (int)GetValue(EndXSerProperty); }
            set { SetValue(EndXSerProperty, value); }
        }

        public double LastPrice
        {
            get { return (double)GetValue(LastPriceProperty); }
            set { SetValue(LastPriceProperty, value); }
        }

        public double OpenPrice
        {
            get { return (double)GetValue(OpenPriceProperty); }
            set { SetValue(OpenPriceProperty, value); }
        }
        public double HighPrice
        {
            get { return (double)GetValue(HighPriceProperty); }
            set { SetValue(HighPriceProperty, value); }
        }
        public double LowPrice
        {
            get { return (double)GetValue(LowPriceProperty); }
            set { SetValue(LowPriceProperty, value); }
        }
        public double PerPointWidth
        {
            get { return (double)GetValue(PerPointWidthProperty); }
            set { SetValue(PerPointWidthProperty, value); }
        }
        private double PerPriceHeight
        {
            get { return (double)GetValue(PerPriceHeightProperty); }
            set { SetValue(PerPriceHeightProperty, value); }
        }
        public double ClosePrice
        {
            get { return (double)GetValue(ClosePriceProperty); }
            set { SetValue(ClosePriceProperty, value); }
        }


        public int MousePosition
        {
            get { return (int)GetValue(MousePositionProperty); }
            set { SetValue(MousePositionProperty, value); }
        }
        public string MainLineTypeStr
        {
            get { return (string)GetValue(MainLineTypeStrProperty); }
            set { SetValue(MainLineTypeStrProperty, value); }
        }

        public List<IndTitleModel> IndTitleSource
        {
            get { return (List<IndTitleModel>)GetValue(IndTitleSourceProperty); }
            set { SetValue(IndTitleSourceProperty, value); }
        }
        public LineType CandleType
        {
            get { return (LineType)GetValue(CandleTypeProperty); }
            set { SetValue(CandleTypeProperty, value); }
        }
        public double[] ArgsParam
        {
            get { return (double[])GetValue(ArgsParamProperty); }
            set { SetValue(ArgsParamProperty, value); }
        }
        private CandleLine DrawingCandleData
        {
            get { return (CandleLine)GetValue(DrawingCandleDataProperty); }
            set { SetValue(DrawingCandleDataProperty, value); }
        }

        public IndicatorModel IndConfig
        {
            get { return (IndicatorModel)GetValue(IndConfigProperty); }
            set { SetValue(IndConfigProperty, value); }
        }
        public IndicatorModel MainIndConfig
        {
            get { return (IndicatorModel)GetValue(MainIndConfigProperty); }
            set { SetValue(MainIndConfigProperty, value); }
        }

        /// <summary>
        /// Both init methods reset this to an empty list when there is nothing to draw.
        /// </summary>
        private List<CandleLine> CandleList { get; set; }

        /// <summary>
        /// Window-cut copy of MAIndSource with one entry per source line, index-aligned with
        /// DicDrawingTools.LineBrushes and with the titles. It is null until GetMADrawingData first
        /// runs.
        /// </summary>
        private List<CandleLine> MADrawingData { get; set; }


        public event PropertyChangedEventHandler PropertyChanged;//INotifyPropertyChanged
        /// <summary>
        /// Returns true only when the value changed. Equality uses object.Equals, so assigning an
        /// equal but distinct value raises no event.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            try
            {
                if (object.Equals(storage, value))
                {
                    return false;
                }
                storage = value;
                OnPropertyChanged(propertyName);
                return true;
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
            return false;
        }

        /// <summary>
        /// The handler is copied to a local first, so a handler removed between the null check and
        /// the call cannot leave a null delegate to invoke.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            try
            {
                PropertyChangedEventHandler propertyChanged = PropertyChanged;
                if (propertyChanged != null)
                {
                    propertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }

            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        public CandleChart()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters. The price range must be computed before the row step, and the row step
        /// before the pixel scales. Nothing is computed until the control is loaded and has a
        /// nonzero size.
        /// </summary>
        private void InitDrawing()
        {
            try
            {
                if (mainCanvas.ActualHeight <= 0 || mainCanvas.ActualWidth <= 0 || !this.IsLoaded)
                {
                    return;
                }
                // Candle mode takes its range from High and Low plus the overlays. Minute-trend
                // mode takes it from Close and Average.
                if (MinuteTrend != "分时")//分时 
                {
                    InitBasicDrawingPro();
                }
                else
                {
                    InitBasicMinuteTrend();
                }
                // Titles are rebuilt with the default of -1, so after any rescale they show each
                // line's last value in the window. This replaces values that were shown for a
                // crosshair serial.
                GetTitleSource();
                GetRowHeightAndValue();
                GetPerPointWidth();
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Keeps exactly one entry per MA line, using an empty line when a source line is null or
        /// empty. This keeps index i aligned with the colours and titles that use the same index.
        /// </summary>
        private void GetMADrawingData()
        {
            try
            {
                MADrawingData = new List<CandleLine>();
                if (MAIndSource != null && MAIndSource.Count != 0)
                {
                    for (int i = 0; i < MAIndSource.Count; i++)
                    {
                        if (MAIndSource[i] != null && MAIndSource[i].Count != 0)
                        {
                            // This is the same inclusive filter as for the bars, so each overlay
                            // point lines up with the slot of the bar that has the same serial.
                            var data = MAIndSource[i].ToList().FindAll(n => n.XSerial >= StartXSer && n.XSerial <= EndXSer);
                            if (data != null)
                            {
                                CandleLine candle = new CandleLine(new ObservableCollection<CandlePoint>(data));
                                MADrawingData.Add(candle);

                            }
                            else
                            {
                                MADrawingData.Add(new CandleLine());
                            }
                        }
                        else
                        {
                            MADrawingData.Add(new CandleLine());
                        }
                    }
                }
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Paints the grid on the visual keyed 0CrossLine, then the bars or minute lines on
        /// 2CandleLine, then the overlays on 3PolyLine. It computes no scales itself, so
        /// InitDrawing must already have run for the current data.
        /// </summary>
        private void Drawing()
        {
            try
            {

                // The canvas is cleared before the size check, so a collapsed chart keeps no stale
                // drawing.
                mainCanvas.ClearAll();
                if (mainCanvas.ActualHeight <= 0 || mainCanvas.ActualWidth <= 0 || !this.IsLoaded)
                {
                    return;
                }
                DrawingCrossLineAndText();
                DrawingTimeText();
                if (MinuteTrend == "分时")////绘制分时线
                {
                    DrawingMinuteTrendLine();
                }
                else
                {
                    DrawingCandleLine();
                    // Overlays are drawn only in candle mode. Minute-trend mode paints no overlay
                    // even when MADrawingData holds lines.
                    DrawMAIndicator();
                }
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }

        }
        /// <summary>
        /// Sets MaxPrice_top and MinPrice_top from the window's High and Low, widens them with
        /// overlay values, and caches the canvas size and row count for the later scale steps.
        /// Example: bars from 98 to 105 with an MA line reaching 106 give a range of 98..106.
        /// </summary>
        private void InitBasicDrawingPro()
        {
            try
            {
                if (mainCanvas.ActualHeight <= 0 || mainCanvas.ActualWidth <= 0)
                {
                    return;
                }
                MaxPrice_top = 0;
                MinPrice_top = 0;
                if (CandleSource != null && CandleSource.Count != 0 && DrawingCandleData != null && DrawingCandleData.Count != 0)
                {
                    // High and Low are used rather than Close, so wicks stay on the canvas.
                    MaxPrice_top = DrawingCandleData.Max(n => n.High);
                    var maxpoint = DrawingCandleData.ToList().Find(n => n.High == MaxPrice_top);
                    MinPrice_top = DrawingCandleData.Min(n => n.Low);
                    // LastPrice comes from the whole source, not the window, so it shows the
                    // newest close even while the view is scrolled back.
                    var lastitem = CandleSource.LastOrDefault();
                    if (lastitem != null)
                    {
                        LastPrice = lastitem.Close;
                    }
                    // HighPrice and LowPrice are stored before the overlays widen the range, so
                    // they report bar extremes only.
                    HighPrice = MaxPrice_top;
                    LowPrice = MinPrice_top;
                }
                else
                {
                    LastPrice = 0;
                    HighPrice = 0;
                    LowPrice = 0;
                    // With no data the drawn window becomes an empty line, so the later drawing
                    // steps see Count 0.
                    DrawingCandleData = new CandleLine();
                    CandleList = new List<CandleLine>();
                }
                #region 取周期值最大与最小值
                // MA values widen the price range so overlays stay on the canvas. When there are
                // no bars, the range starts from 0, so 0 stays inside it.
                if (MADrawingData != null && MADrawingData.Count != 0)
                {
                    for (int i = 0; i < MADrawingData.Count; i++)
                    {
                        if (MADrawingData[i] != null && MADrawingData[i].Count != 0)
                        {
                            if (MaxPrice_top < MADrawingData[i].Max(n => n.Price))
                                MaxPrice_top = MADrawingData[i].Max(n => n.Price);
                            if (MinPrice_top > (MADrawingData[i].Min(n => n.Price)))
                                MinPrice_top = MADrawingData[i].Min(n => n.Price);
                        }
                    }
                }
                #endregion
                // The canvas size is cached here so that GetPerPointWidth and the draw methods all
                // use the size seen by this init.
                CanvasHeight = mainCanvas.ActualHeight;
                CanvasWidth = mainCanvas.ActualWidth;
                offsetX = 0;//表示Y轴水平偏移量，正值右偏移，负值左偏移
                offsetY = 10;//表示X轴垂直偏移量，正值下偏移，负值上偏移
                // Above 720 px the grid has 8 rows, otherwise 6.
                Rows_top = CanvasHeight > 720 ? 8 : 6;
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Plays the same role as InitBasicDrawingPro for minute-trend mode, without overlay
        /// widening. The range is not reset to 0 first, so with no data MaxPrice_top and
        /// MinPrice_top keep their previous values.
        /// </summary>
        private void InitBasicMinuteTrend()
        {
            try
            {
                if (mainCanvas.ActualHeight <= 0 || mainCanvas.ActualWidth <= 0)
                {
                    return;
                }
                if (CandleSource != null && CandleSource.Count != 0 && DrawingCandleData != null && DrawingCandleData.Count != 0)
                {
                    // The minute-trend range covers both the close and the average price, so both
                    // lines fit.
                    MaxPrice_top = DrawingCandleData.Max(n => n.Close);
                    var max = DrawingCandleData.Max(n => n.Average);
                    // Example: a highest close of 10.2 and a highest average of 10.25 give a top
                    // of 10.25, so the average line also fits.
                    MaxPrice_top = MaxPrice_top > max ? MaxPrice_top : max;
                    var maxpoint = DrawingCandleData.ToList().Find(n => n.Close == MaxPrice_top);
                    MinPrice_top = DrawingCandleData.Min(n => n.Close);
                    var min = DrawingCandleData.Min(n => n.Average);
                    MinPrice_top = MinPrice_top < min ? MinPrice_top : min;
                    // startTime and endTime are the first and last times among the drawn minute
                    // points.
                    startTime = DrawingCandleData.Min(n => n.Time);
                    endTime = DrawingCandleData.Max(n => n.Time);
                    var lastitem = CandleSource.LastOrDefault();
                    if (lastitem != null)
                    {
                        LastPrice = lastitem.Close;
                    }
                    HighPrice = MaxPrice_top;
                    LowPrice = MinPrice_top;
                }
                else
                {
                    LastPrice = 0;
                    HighPrice = 0;
                    LowPrice = 0;
                    DrawingCandleData = new CandleLine();
                    CandleList = new List<CandleLine>();
                }
                CanvasHeight = mainCanvas.ActualHeight;
                CanvasWidth = mainCanvas.ActualWidth;
                offsetX = 0;//表示Y轴水平偏移量，正值右偏移，负值左偏移
                offsetY = 10;//表示X轴垂直偏移量，正值下偏移，负值上偏移
                Rows_top = CanvasHeight > 720 ? 8 : 6;//分时的时候 没有显示inditile 屏幕高度800-20-9-30-30-5-15=701,屏幕高度小于800为6
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }
        /// <summary>
        /// An xser of -1 means each line shows its latest value. Otherwise each line shows its
        /// value at that absolute serial, or 0 when the line has no point there.
        /// </summary>
        private void GetTitleSource(int xser = -1)
        {
            try
            {
                if (MinuteTrend == "分时")//分时绘制title
                {
                    // In minute-trend mode the title row always has two entries, the last drawn
                    // close and the last average, and xser is ignored. With no data the list is
                    // null.
                    titleLine.Text = "分时走势";
                    IndTitleSource = null;
                    if (DrawingCandleData != null && DrawingCandleData.Count > 0)
                    {
                        IndTitleSource = new List<IndTitleModel> { new IndTitleModel { ForeColor = DicDrawingTools.MinuteTrendColor, IndName = "分时走势", IndValue = DrawingCandleData[DrawingCandleData.Count - 1].Close },
                        new IndTitleModel { ForeColor = DicDrawingTools.MinuteAvgColor, IndName = "均价", IndValue = DrawingCandleData[DrawingCandleData.Count - 1].Average } };
                    }
                    return;
                }
                // In candle mode the title line shows the chart style chosen from the menu.
                titleLine.Text = MainLineTypeStr;
                List<IndTitleModel> indlist = new List<IndTitleModel>();
                // Brushes are picked by line index, so LineBrushes needs at least as many entries
                // as there are overlay lines.
                var colors = DicDrawingTools.LineBrushes;
                if (MADrawingData != null && MADrawingData.Count != 0 && MainIndConfig != null)
                {

                    // Empty MA lines get no title. The titles can then be fewer than the lines,
                    // while each one keeps the colour of its own index.
                    if (MainIndConfig.Name == "MA")
                    {
                        // The i-th MA line is labelled with the i-th period here, so line order in
                        // the source must follow this array.
                        ArgsParam = new double[] { 5, 10, 20, 40, 60 };//均线参数
                        for (int i = 0; i < MADrawingData.Count; i++)
                        {
                            if (MADrawingData[i] != null && MADrawingData[i].Count != 0)
                            {
                                // -1 takes the last point of the window-cut line, which is the
                                // newest value only while the window ends on the newest bar.
                                if (xser == -1)
                                {
                                    indlist.Add(new IndTitleModel { ForeColor = colors[i], IndName = "MA" + ArgsParam[i], IndValue = MADrawingData[i].LastOrDefault().Price });
                                }
                                else
                                {
                                    // The lookup is by absolute serial, so mouse and keyboard
                                    // callers pass a window-relative slot plus StartXSer.
                                    var pointvalue = MADrawingData[i].ToList().Find(n => n.XSerial == xser);
                                    if (pointvalue != null)
                                    {
                                        indlist.Add(new IndTitleModel { ForeColor = colors[i], IndName = "MA" + ArgsParam[i], IndValue = pointvalue.Price });
                                    }
                                    else
                                    {
                                        indlist.Add(new IndTitleModel { ForeColor = colors[i], IndName = "MA" + ArgsParam[i], IndValue = 0 });
                                    }
                                }
                            }
                        }
                    }
                    // The BOLL line names come from DicDrawingTools.GetIndLineName. An entry is
                    // built only when its MAIndSource line is non-empty, and the value shown comes
                    // from MADrawingData at the same index.
                    if (MainIndConfig.Name == "BOLL")
                    {
                        string[] linename = DicDrawingTools.GetIndLineName("BOLL");
                        // If the BOLL name count differs from the line count, this returns before
                        // IndTitleSource is assigned, so the previous titles stay on screen.
                        if (linename == null || linename.Count() == 0 || MAIndSource.Count != linename.Count())
                        {
                            return;
                        }
                        for (int i = 0; i < MAIndSource.Count; i++)
                        {
                            if (MAIndSource[i] != null && MAIndSource[i].Count != 0)
                            {
                                if (xser == -1)
                                {
                                    indlist.Add(new IndTitleModel { ForeColor = colors[i], IndName = linename[i], IndValue = MADrawingData[i].LastOrDefault().Price });
                                }
                                else
                                {
                                    var pointvalue = MADrawingData[i].ToList().Find(n => n.XSerial == xser);
                                    if (pointvalue != null)
                                    {
                                        indlist.Add(new IndTitleModel { ForeColor = colors[i], IndName = linename[i], IndValue = pointvalue.Price });
                                    }
                                    else
                                    {
                                        indlist.Add(new IndTitleModel { ForeColor = colors[i], IndName = linename[i], IndValue = 0 });
                                    }
                                }
                            }
                        }
                    }
                }
                // Assigning a new list replaces the whole title set. When MainIndConfig is null,
                // this assigns an empty list and clears the overlay titles.
                IndTitleSource = indlist;
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Sets the vertical scale. MaxDif_top is the price span covered by the canvas and
        /// MaxPrice_topDrawing is the price at y = 0. Example: high 110 and low 100 with 6 rows
        /// gives a span of 10, a row step of 1.6667 and a top of 110.
        /// </summary>
        private void GetRowHeightAndValue()
        {
            try
            {
                if (Rows_top == 0)
                {
                    return;
                }
                MaxDif_top = MaxPrice_top - MinPrice_top;
                if (MaxDif_top > 0)
                {
                    // In the normal case the step is the exact span divided by the rows. The span
                    // recomputed below is then unchanged, diff is 0, and the top equals the high
                    // price unless the span itself is larger.
                    RowsValue_top = MaxDif_top / Rows_top;
                }
                else
                {
                    // Flat nonzero series. Price 100 with 6 rows gives a span of 20, a row step of
                    // 20 / 6 and a top of 120. This path returns before decimals is updated.
                    if (MaxPrice_top == MinPrice_top && MaxPrice_top != 0)
                    {
                        MaxDif_top = MaxPrice_top * 0.2;
                        RowsValue_top = MaxDif_top / Rows_top;
                        MaxPrice_topDrawing = MaxDif_top + MaxPrice_top;
                        return;
                    }
                    else
                    {
                        // No price range at all. The row step is truncated to an int, so with 6
                        // rows it is 1, the span is 6, diff is 3 and the top is 6.
                        MaxDif_top = 10;
                        RowsValue_top = (int)(MaxDif_top / Rows_top);
                    }
                }
                MaxDif_top = RowsValue_top * Rows_top;
                // diff is half the slack between the grid span and the real range. It pads the
                // high price so the range sits centred in the grid.
                double diff = (MaxDif_top - Math.Abs(MaxPrice_top - MinPrice_top)) / 2;
                // Whichever is larger of the span and the padded high becomes the top, so a span
                // larger than the high price, as in high 5 and low 1, still yields a top of 5.
                MaxPrice_topDrawing = (MaxDif_top > (MaxPrice_top + diff)) ? MaxDif_top : (MaxPrice_top + diff);
                decimals = DicDrawingTools.GetDeciamls(MaxDif_top);
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }
        /// <summary>
        /// Must run after GetRowHeightAndValue, because PerPriceHeight divides by the MaxDif_top
        /// set there. Example: 1000 px wide with serials 150..250 gives 1000 / 106, about 9.43 px
        /// per bar. A height of 600 over a span of 10 gives 60 px per price unit.
        /// </summary>
        private void GetPerPointWidth()
        {
            try
            {
                if (CanvasHeight <= 0 || CanvasWidth <= 0)
                {
                    return;
                }
                if (DrawingCandleData == null || DrawingCandleData.Count == 0)
                {
                    // With no bars the width resets to 1 px, the registered default.
                    PerPointWidth = 1;
                }
                else if (MinuteTrend == "分时")
                {
                    // In minute-trend mode the bar width depends only on the canvas width, not on
                    // how many points are loaded.
                    PerPointWidth = CanvasWidth / 991;
                }
                else
                {
                    PerPointWidth = CanvasWidth / (Math.Abs(EndXSer - StartXSer + 5) + 1);//多加5是为了留下一些空白
                }
                PerPriceHeight = CanvasHeight / MaxDif_top;
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }


        /// <summary>
        /// Digit count derived from the grid span by GetRowHeightAndValue; it starts at 2.
        /// </summary>
        int decimals = 2;
        /// <summary>
        /// Text and grid styling are read once from DicDrawingTools when the control is
        /// constructed.
        /// </summary>
        Brush foreground = DicDrawingTools.Foreground;
        int fontsize = DicDrawingTools.FontSize;
        FontWeight fontweight = DicDrawingTools.FontWeight_Normal;
        SolidColorBrush linecolor = new SolidColorBrush(DicDrawingTools.CrossLineColor);
        double CrossLine_pointWidth = 0.5;
        double canvasScale = 0.9;
        private void DrawingCrossLineAndText()
        {
            try
            {
                if (CanvasHeight <= 0 || CanvasWidth <= 0)
                {
                    return;
                }
                DrawingContext drawingcontext = mainCanvas.GetVisualFromKey("0CrossLine").RenderOpen();
                Pen penlinecross = new Pen(linecolor, DicDrawingTools.ThicknessDefault);
                string rowValue = "";
                // Only the interior lines are drawn. Line i sits at y = i * RowsValue_top *
                // PerPriceHeight, so the top and bottom edges get no line.
                for (int i = 1; i < Rows_top; i++)//横向指标线
                {
                    double value = Math.Abs(MaxPrice_topDrawing - i * RowsValue_top);
                    double rowheight = (Math.Abs(MaxPrice_topDrawing - value)) * PerPriceHeight;
                    // Prices above 100 are labelled with 2 decimals, others with 5.
                    if (value > 100)
                    {
                        rowValue = value.ToString("#0.00");
                    }
                    else
                    {
                        rowValue = value.ToString("#0.00000");
                    }
                    drawingcontext.DrawLine(penlinecross, new Point(0 + offsetX, rowheight), new Point(CanvasWidth + offsetX, rowheight));
                    // Labels start at the right edge, x = CanvasWidth + offsetX, and are raised by
                    // DicDrawingTools.TextOffsetY relative to their line.
                    drawingcontext.DrawText(DicDrawingTools.DrawText(rowValue, foreground, fontsize, fontweight), new Point(offsetX + CanvasWidth, rowheight - DicDrawingTools.TextOffsetY));
                }
                // Closing the context commits the new content. Opening a DrawingVisual again with
                // RenderOpen discards what it held, so each redraw replaces the grid instead of
                // adding to it.
                drawingcontext.Close();
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }
        private void DrawingTimeText()
        {
            try
            {
                var lastday = DateTime.Now;
                if (DrawingCandleData != null && DrawingCandleData.Count != 0)
                {
                    lastday = DrawingCandleData.FirstOrDefault().Time;
                    var day = lastday.ToShortDateString();
                }
                else
                {
                    var day = lastday.Date.ToShortDateString();
                }
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }
        /// <summary>
        /// Dispatches on CandleType to a DicDrawingTools painter, passing both scales, the top
        /// price and StartXSer as the X origin. It then marks the window's highest and lowest bars.
        /// </summary>
        private void DrawingCandleLine()
        {
            try
            {
                if (CanvasHeight <= 0 || CanvasWidth <= 0)
                {
                    return;
                }
                DrawingContext drawingcontext = mainCanvas.GetVisualFromKey("2CandleLine").RenderOpen();
                // The context is opened before the data check and closed after it, so with no data
                // the visual ends up empty and old bars disappear.
                if (DrawingCandleData != null && DrawingCandleData.Count != 0)
                {
                    switch (CandleType)
                    {
                        // LineType.CandleLine and LineType.CandleLine_Soild use the same painter,
                        // which receives CandleType to tell them apart.
                        case LineType.CandleLine:
                            {
                                DicDrawingTools.DrawCandleLine(DrawingCandleData, drawingcontext, PerPointWidth, PerPriceHeight, MaxPrice_topDrawing, CandleType, StartXSer);
                                break;
                            }
                        case LineType.USALine:
                            {
                                DicDrawingTools.DrawUSALine(DrawingCandleData, drawingcontext, PerPointWidth, PerPriceHeight, MaxPrice_topDrawing, StartXSer);
                                break;
                            }
                        case LineType.TowerLine:
                            {
                                DicDrawingTools.DrawTowerLine(DrawingCandleData, drawingcontext, PerPointWidth, PerPriceHeight, MaxPrice_topDrawing, StartXSer);
                                break;
                            }
                        case LineType.CandleLine_Soild:
                            {
                                DicDrawingTools.DrawCandleLine(DrawingCandleData, drawingcontext, PerPointWidth, PerPriceHeight, MaxPrice_topDrawing, CandleType, StartXSer);
                                break;
                            }
                    }
                    DicDrawingTools.DrawingMaxAndMinTrangle(DrawingCandleData, drawingcontext, PerPointWidth, PerPriceHeight, MaxPrice_topDrawing, StartXSer);
                }
                drawingcontext.Close();
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }
        /// <summary>
        /// Draws from CandleSource, which is the same object as DrawingCandleData in this mode. No
        /// StartXSer is passed, because the window starts at the first point.
        /// </summary>
        private void DrawingMinuteTrendLine()
        {
            try
            {
                if (CanvasHeight <= 0 || CanvasWidth <= 0)
                { return; }
                DrawingContext drawingcontext = mainCanvas.GetVisualFromKey("2CandleLine").RenderOpen();
                if (CandleSource != null && CandleSource.Count > 1)
                {
                    // The average line is drawn first, so the price line is painted over it. At
                    // least two points are needed.
                    DicDrawingTools.DrawingMinuteTrendAvg(CandleSource, drawingcontext, PerPointWidth, PerPriceHeight, MaxPrice_topDrawing);
                    DicDrawingTools.DrawingMinuteTrend(CandleSource, drawingcontext, PerPointWidth, PerPriceHeight, MaxPrice_topDrawing);
                }
                drawingcontext.Close();
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Draws each non-empty window-cut overlay as a polyline. Empty entries are skipped, but
        /// they still use up their colour index. There is no size check here; the one in Drawing
        /// guards the call.
        /// </summary>
        private void DrawMAIndicator()
        {
            try
            {
                DrawingContext drawingcontext = mainCanvas.GetVisualFromKey("3PolyLine").RenderOpen();
                List<Brush> colors = DicDrawingTools.LineBrushes;
                if (MADrawingData != null && MADrawingData.Count != 0)
                {
                    for (int i = 0; i < MADrawingData.Count; i++)
                    {
                        if (MADrawingData[i] != null && MADrawingData[i].Count != 0)
                        {
                            // Colours are picked by line index, matching the title colours.
                            DicDrawingTools.DrawPolyLine(MADrawingData[i], drawingcontext, PerPointWidth, PerPriceHeight, MaxPrice_topDrawing, colors[i], StartXSer);
                        }
                    }
                }
                drawingcontext.Close();
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Loaded and SizeChanged both recompute the layout, because InitDrawing does nothing until
        /// the control is loaded with a nonzero size.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                InitDrawing();
                Drawing();
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// A resize keeps the same window of bars and only recomputes the scales and repaints.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                InitDrawing();
                Drawing();
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// One popup per chart, created with the control and reused. Unloading only hides it.
        /// </summary>
        WinPop winpop = new WinPop();
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Hiding the popup keeps it from staying on screen after the chart leaves the
                // visual tree.
                winpop.Hide();
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        private void UserControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The click point is taken in FocusCanvas coordinates, the same space the
                // crosshair lines use.
                Point mousePosition = e.GetPosition(FocusCanvas);
                UserControl_FocusLine(mousePosition);
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }
        /// <summary>
        /// Each call toggles crosshair mode. Turning it off also ends keyboard navigation and
        /// resets the key cursor to 0.
        /// </summary>
        public void UserControl_FocusLine(Point mousePosition)
        {
            try
            {
                if (!IsMouseDoubleClick)
                {
                    this.IsMouseDoubleClick = true;
                    // Turning crosshair mode on draws the lines at once and anchors the popup
                    // before showing it. The popup's data is filled only on the next mouse move or
                    // arrow key.
                    DrawingFocusLine_MouseMove(mousePosition);//鼠标双击 画线，显示弹框数据
                    SetWinPopPosition();
                    winpop.Show();
                }
                else
                {
                    // Leaving crosshair mode also ends keyboard navigation, so mouse moves control
                    // the crosshair again the next time it is turned on.
                    isRightOrLeftKeydown = false; this.IsMouseDoubleClick = false; xserKeydown = 0;
                    winpop.Visibility = Visibility.Collapsed;
                    FocusCanvas.RemoveVisual("4FocuseLine");
                    FocusCanvas.RemoveVisual("4AreaCountRect");
                }
                // From the first call on, the shared focus pen is frozen and can no longer be
                // changed.
                pen_focus.Freeze();
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }
        private void SetWinPopPosition()
        {
            try
            {
                // The popup is anchored in screen coordinates just below the 20 px title row.
                Point p = this.PointToScreen(new Point(0, 20));
                winpop.Left = p.X;
                winpop.Top = p.Y;
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }
        /// <summary>
        /// Draws one full-height vertical line and one full-width horizontal line through the point
        /// on the 4FocuseLine visual, replacing the previous crosshair.
        /// </summary>
        private void DrawingFocusLine_MouseMove(Point mouseposition)
        {
            try
            {
                // Drawing the crosshair removes any selection rectangle.
                FocusCanvas.RemoveVisual("4AreaCountRect");
                DrawingContext drawingContext = FocusCanvas.GetVisualFromKey("4FocuseLine").RenderOpen();
                drawingContext.DrawLine(pen_focus, new Point(mouseposition.X, 0), new Point(mouseposition.X, FocusCanvas.ActualHeight));
                drawingContext.DrawLine(pen_focus, new Point(0, mouseposition.Y), new Point(FocusCanvas.ActualWidth, mouseposition.Y));
                drawingContext.Close();
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }
        /// <summary>
        /// Shared by every crosshair draw. The selection rectangle builds its own pen.
        /// </summary>
        Pen pen_focus = new Pen(Brushes.White, DicDrawingTools.ThicknessDefault);
        /// <summary>
        /// Last pointer position in FocusCanvas coordinates, also read when placing the time tip.
        /// </summary>
        Point mousePosition;
        /// <summary>
        /// The control's origin expressed in FocusCanvas coordinates. Tip positions and
        /// SetCursorPos subtract it.
        /// </summary>
        Point offset;
        /// <summary>
        /// On each move inside the chart area, this updates the crosshair and popup in crosshair
        /// mode, the drag rectangle while the left button is held, and always the value and time
        /// tips.
        /// </summary>
        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                mousePosition = e.GetPosition(FocusCanvas);
                offset = this.TranslatePoint(new Point(0, 0), FocusCanvas);
                // The strip one bar wide at the right edge counts as outside. It hides every tip
                // and the selection rectangle.
                if (mousePosition.Y < 0 || mousePosition.Y > FocusCanvas.ActualHeight || mousePosition.X < 0 || mousePosition.X > FocusCanvas.ActualWidth - PerPointWidth)
                {
                    winpop.Visibility = Visibility.Collapsed;
                    FocusCanvas.RemoveVisual("4AreaCountRect");
                    valueTipTextBlock.Visibility = Visibility.Collapsed;
                    timeTipTextBlock.Visibility = Visibility.Collapsed;
                    return;
                }
                // xser here is a slot index counted from the left edge of the window, not an
                // absolute serial.
                var xser = DicDrawingTools.GetDateTimeXSerial(mousePosition.X, PerPointWidth);
                if (this.IsMouseDoubleClick)
                {
                    // The xser computed above is relative to the window. Adding StartXSer gives
                    // the absolute serial that data lookups use.
                    MousePosition = xser + StartXSer;
                    // While arrow keys drive the crosshair, mouse moves do not move it. They only
                    // keep the popup shown.
                    if (!isRightOrLeftKeydown)
                    {
                        DrawingFocusLine_MouseMove(mousePosition);
                        // xserKeydown follows the mouse, so a following arrow key steps from the
                        // bar under the pointer.
                        xserKeydown = xser + StartXSer;
                        GetingPopWinData(xserKeydown);
                        GetTitleSource(xser + StartXSer);
                    }
                    winpop.Show();
                }
                // The drag rectangle is drawn only while the left button is held and the
                // right-click menu is not active.
                if (e.LeftButton == MouseButtonState.Pressed && !userContextMenu)
                {
                    DrawingAreaCountRect(startPoint, mousePosition);
                }
                // The tips are updated on every move inside the area, whether or not crosshair
                // mode is on.
                GetMouseMoveValueAndTime(mousePosition, offset);//根据鼠标位置获取鼠标移动时的时间和值

            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// int.MinValue marks "no point recorded yet". The mouse-up test relies on it.
        /// </summary>
        Point startPoint = new Point(int.MinValue, int.MinValue);
        /// <summary>
        /// Last point of the current drag, written only by DrawingAreaCountRect. It stays at
        /// int.MinValue until the first drag.
        /// </summary>
        Point endPoint = new Point(int.MinValue, int.MinValue);
        /// <summary>
        /// IsMouseDoubleClick means crosshair mode, isRightOrLeftKeydown means the arrow keys drive
        /// the crosshair, isUpOrDownKeyDown keeps a zoomed span across data updates, and
        /// userContextMenu blocks drag rectangles.
        /// </summary>
        bool IsMouseDoubleClick, isRightOrLeftKeydown, isUpOrDownKeyDown, isScrollChanged, userContextMenu;
        bool isAreaCountRectShow = false;//显示区域统计矩形

        /// <summary>
        /// Fills the price tip at the right edge and the time tip below the pointer. The time comes
        /// from the bar at the pointer's absolute serial, or is extrapolated past EndXSer. The
        /// value comes from the main price scale or from IndChart, depending on the pointer's
        /// height.
        /// </summary>
        private void GetMouseMoveValueAndTime(Point mouseposition, Point offset)
        {
            try
            {
                // With nothing drawn, the tips keep whatever text and position they had.
                if (DrawingCandleData == null || DrawingCandleData.Count == 0)
                {
                    return;
                }
                int xser = DicDrawingTools.GetDateTimeXSerial(mouseposition.X, PerPointWidth) + StartXSer;
                // The 20 px shift matches the title row above the chart. After shifting by offset,
                // points within the main canvas height read the price scale. Points below it, down
                // to the 20 px time row at the bottom, read the sub-indicator chart.
                double offset_height = 20;
                if (xser > EndXSer)
                {
                    // Past the last bar the time is extrapolated one minute per slot from the
                    // first visible bar. A first bar at 09:30 and a slot offset of 120 give 11:30.
                    // A real candle at that serial overrides this below.
                    var time = DrawingCandleData[0].Time.AddMinutes(xser - StartXSer);
                    timeTipTextBlock.Text = mouseTime(time, Cycle.OneMin);

                }
                var candlepoint = DrawingCandleData.ToList().Find(n => n.XSerial == xser);
                if (candlepoint != null)
                {
                    var time = candlepoint.Time;
                    timeTipTextBlock.Text = mouseTime(time, Cycle.OneMin);
                }
                double valuetip = 0;
                if (mouseposition.Y + offset.Y <= CanvasHeight + offset_height && mouseposition.Y > 0) { valuetip = DicDrawingTools.GetPriveValue(mouseposition.Y - offset_height, PerPriceHeight, MaxPrice_topDrawing); }
                // In the last 20 px of the control neither branch applies, so valuetip stays 0 and
                // the tip shows 0.00000.
                if (mouseposition.Y + offset.Y > CanvasHeight + offset_height && mouseposition.Y + offset.Y <= this.ActualHeight - 20)
                {
                    var subindheight = mouseposition.Y + offset.Y - CanvasHeight - offset_height;
                    // IndChart converts a height measured from the top of the sub-indicator area
                    // into a value on its own scale.
                    valuetip = IndChart.GetMouseMoveValue(subindheight);
                }
                string valustr;
                // The mouse tip uses a threshold of 50, unlike the grid labels, which use 100.
                if (valuetip > 50)//小于一定值 保留5位小数
                {
                    valustr = valuetip.ToString("#0.00");
                }
                else
                {
                    valustr = valuetip.ToString("#0.00000");
                }
                valueTipTextBlock.Text = valustr;
                valueTipTextBlock.Visibility = (valueTipTextBlock.Text != null && valueTipTextBlock.Text != "") ? Visibility.Visible : Visibility.Collapsed;
                // The time tip stays hidden until some move has found a time. After that it keeps
                // its last text, even over slots that have no bar.
                timeTipTextBlock.Visibility = (timeTipTextBlock.Text == null || timeTipTextBlock.Text == "" || timeTipTextBlock.Text.Length == 0) ? Visibility.Collapsed : Visibility.Visible;
                Canvas.SetTop(valueTipTextBlock, mouseposition.Y);
                Canvas.SetRight(valueTipTextBlock, 0);
                // Near the right edge the time tip is pinned to the right side; elsewhere it
                // follows the pointer's X.
                if (mousePosition.X > (FocusCanvas.ActualWidth - timeTipTextBlock.ActualWidth))
                {
                    Canvas.SetRight(timeTipTextBlock, 0);
                }
                else
                {
                    Canvas.SetLeft(timeTipTextBlock, mouseposition.X - offset.X);
                }

            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }
        /// <summary>
        /// Every call in this control passes the minute cycle, so tips always show yy/MM/dd HH:mm.
        /// </summary>
        string mouseTime(DateTime time, Cycle cycle = Cycle.OneMin)
        {
            string timestr = "";
            try
            {
                if (cycle == Cycle.OneMin || cycle == Cycle.FiveMin || cycle == Cycle.Quarter)
                {
                    timestr = time.ToString("yy/MM/dd") + " " + time.ToString("HH:mm");
                }
                else if (cycle == Cycle.OneHour)
                {
                    timestr = time.ToString("yy/MM/dd");
                }
                else if (cycle == Cycle.OneMonth)
                {
                    timestr = time.ToString("yy/MM");
                }
                else
                {
                    timestr = time.ToString("yy/MM/dd");
                }
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
            return timestr;
        }
        /// <summary>
        /// Draws the drag rectangle between the press point and the pointer, replacing any earlier
        /// one. A zero-size drag draws nothing and leaves endPoint unchanged.
        /// </summary>
        private void DrawingAreaCountRect(Point startPoint, Point mouseposition)
        {

            try
            {
                if (startPoint == mouseposition)
                {
                    return;
                }
                DrawingContext drawingContext = FocusCanvas.GetVisualFromKey("4AreaCountRect").RenderOpen();
                Pen pen_focus = new Pen(Brushes.White, DicDrawingTools.ThicknessDefault);
                drawingContext.DrawRectangle(null, pen_focus, new Rect(startPoint, mouseposition));
                drawingContext.Close();
                endPoint = mouseposition;
                // The last drag point is kept so mouse-up can decide whether a real area was
                // selected.
                isAreaCountRectShow = true;
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Looks up the bar at an absolute serial and, in crosshair mode, hands it to the popup.
        /// During arrow-key navigation it also moves the crosshair and the system cursor onto that
        /// bar and refreshes the titles. Example: serial 90 with drawn bars 100..200 is clamped to
        /// 100.
        /// </summary>
        private void GetingPopWinData(int xser)
        {
            try
            {
                if (DrawingCandleData == null || DrawingCandleData.Count == 0)
                {
                    return;
                }
                // The requested serial is clamped to the drawn window, so the popup always shows
                // an existing bar at an edge.
                int startxser = DrawingCandleData[0].XSerial, endxser = DrawingCandleData[DrawingCandleData.Count - 1].XSerial;
                if (xser <= startxser)
                {
                    xser = startxser;
                }
                if (xser >= endxser)
                {
                    xser = endxser;
                }
                var candlepoint = DrawingCandleData.ToList().Find(n => n.XSerial == xser);
                // Example: serial 153 with StartXSer 150, 10 px slots, close 108 and a top of 110
                // at 60 px per unit gives the point (35, 140).
                if (candlepoint != null)
                {
                    // X is the centre of the bar's slot. Y is the close price plus the 20 px title
                    // row.
                    Point po = new Point((candlepoint.XSerial - StartXSer) * PerPointWidth + (PerPointWidth / 2), Math.Abs(candlepoint.Close - MaxPrice_topDrawing) * PerPriceHeight + 20);
                    if (isRightOrLeftKeydown)
                    {
                        DrawingFocusLine_MouseMove(po);
                        var screenpoint = this.PointToScreen(po);
                        // During keyboard navigation this moves the real system cursor onto the
                        // bar, so later mouse events start from the crosshair position.
                        SetCursorPos((int)(screenpoint.X - offset.X), (int)(screenpoint.Y - offset.Y));
                        GetTitleSource(xser);
                    }
                    if (IsMouseDoubleClick)
                    {
                        // The popup gets new data only while crosshair mode is on.
                        winpop.DataContext = new PopKLineModel { CandlePoints = candlepoint, LastClosePrice = ClosePrice };
                    }
                    // Show runs even outside crosshair mode, so the popup appears with whatever
                    // data it held last.
                    winpop.Show();
                }

            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }


        /// <summary>
        /// Win32 call that moves the system cursor to screen coordinates.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetCursorPos")]
        public static extern void SetCursorPos(int x, int y);
        private void FocusCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The control takes keyboard focus so that the arrow keys reach KeyDown.
                Keyboard.Focus(this);
                // The press point starts a possible drag; mouse-up compares it with endPoint.
                startPoint = e.GetPosition(FocusCanvas);
                // A new press removes the rectangle of an earlier selection.
                if (isAreaCountRectShow)
                {
                    FocusCanvas.RemoveVisual("4AreaCountRect");
                }
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Decides whether press and release made a selection. A drag counts when the last
        /// rectangle corner is more than 3 px from the press point on either axis and the release
        /// is not at the press point. Example: press at (100, 50) and last drag point (102, 52)
        /// stay within 3 px on both axes, so no selection.
        /// </summary>
        private void FocusCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Releasing the left button ends the block on drag rectangles that a right click
                // sets.
                userContextMenu = false;
                if (endPoint.X == int.MinValue || endPoint.Y == int.MinValue || endPoint == startPoint || startPoint == e.GetPosition(FocusCanvas) || (Math.Abs(endPoint.X - startPoint.X) <= (3)) && (Math.Abs(endPoint.Y - startPoint.Y) <= 3))//鼠标未移动 或者鼠标移动距离在3px 或者起始点相同
                {
                    isAreaCountRectShow = false;
                    return;
                }
                isAreaCountRectShow = true;
                // Pixel positions are turned into ordered absolute serials, and any serial at or
                // past EndXSer is set to EndXSer.
                xSerEnd = DicDrawingTools.GetDateTimeXSerial(endPoint.X, PerPointWidth);
                xSerStart = DicDrawingTools.GetDateTimeXSerial(startPoint.X, PerPointWidth);
                if (xSerStart > xSerEnd)
                {
                    var temp = xSerEnd;
                    xSerEnd = xSerStart;
                    xSerStart = temp;
                }
                // Example: slots 30 and 10 are swapped to 10..30 and, with StartXSer 150, become
                // serials 160..180.
                xSerEnd = xSerEnd + StartXSer;
                xSerStart = xSerStart + StartXSer;
                xSerStart = xSerStart == 0 ? 0 : (xSerStart >= EndXSer ? EndXSer : xSerStart);//小于0 取0 大于末尾序号 取末尾序号
                xSerEnd = xSerEnd == 0 ? 0 : (xSerEnd >= EndXSer ? EndXSer : xSerEnd);
                // The area menu opens only after a rectangle large enough to count has been
                // dragged.
                this.FocusCanvas.ContextMenu.IsOpen = isAreaCountRectShow;


            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// A right click leaves crosshair mode, drops any selection and closes the area menu on
        /// FocusCanvas. It then opens the control's own context menu.
        /// </summary>
        private void UserControl_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.IsMouseDoubleClick = false;
                FocusCanvas.RemoveVisual("4AreaCountRect");
                isAreaCountRectShow = false;
                FocusCanvas.ContextMenu.IsOpen = false;
                winpop.Visibility = Visibility.Collapsed;
                // This suppresses drag rectangles until the next left button release clears it.
                userContextMenu = true;
                ContextMenu.IsOpen = userContextMenu;
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }
        /// <summary>
        /// Up and Down zoom by zoomNumbers serials. Left and Right move the crosshair one bar and
        /// scroll the window at its edges. In minute-trend mode Up and Down change SelectMultiDays
        /// instead. A changed window is rebuilt through GetDrawingData_keydown, and the event is
        /// marked handled so it is not routed further.
        /// </summary>
        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Without data no key is handled, and the event continues to other handlers.
                if (this.CandleSource == null || this.CandleSource.Count == 0)
                {
                    return;
                }
                switch (e.Key)
                {
                    case Key.Up//放大
                    :
                        {
                            if (MinuteTrend == "分时")
                            {
                                // In minute-trend mode Up and Down change the number of days shown
                                // instead of zooming. The count stays within 0..MaxDays - 1.
                                if (SelectMultiDays > 0 && SelectMultiDays < MaxDays)
                                    SelectMultiDays--;
                            }
                            else
                            {
                                // Zooming sets isUpOrDownKeyDown so later data updates keep the
                                // zoomed span, and it ends arrow-key navigation.
                                isUpOrDownKeyDown = true; isScrollChanged = true; isRightOrLeftKeydown = false;
                                // At the newest bar, zooming moves the start forward so the newest
                                // bar stays visible. Elsewhere the end moves back. Either way the
                                // window never gets narrower than zoomNumbers.
                                if (EndXSer == CandleSource[CandleSource.Count - 1].XSerial)
                                {
                                    isAreaZoom = false;
                                    if (Math.Abs(EndXSer - StartXSer) > zoomNumbers)
                                    {
                                        // Example: 70..100 with a step of 20 would leave 10
                                        // serials, so the start stops at 80 instead.
                                        StartXSer = Math.Abs(EndXSer - (StartXSer + zoomNumbers)) > zoomNumbers ? StartXSer + zoomNumbers : EndXSer - zoomNumbers;//放大       
                                    }
                                    else { Keyboard.Focus(this); return; }
                                }
                                else
                                {
                                    if (Math.Abs(EndXSer - StartXSer) > zoomNumbers)
                                    {
                                        // Example: a scrolled-back window of 100..200 with a step
                                        // of 20 becomes 100..180. A window of 100..130 becomes
                                        // 100..120.
                                        EndXSer = Math.Abs(EndXSer - zoomNumbers - StartXSer) > zoomNumbers ? EndXSer - zoomNumbers : StartXSer + zoomNumbers;//放大
                                    }
                                    else { Keyboard.Focus(this); return; }
                                }
                                GetDrawingData_keydown(StartXSer, EndXSer);
                                Keyboard.Focus(this);
                            }
                            break;
                        }
                    case Key.Down//缩小                    
                    :
                        {
                            if (MinuteTrend == "分时")
                            {
                                if (SelectMultiDays >= 0 && SelectMultiDays < MaxDays - 1)
                                {
                                    SelectMultiDays++;
                                }
                            }
                            else
                            {
                                isUpOrDownKeyDown = true; isScrollChanged = true;
                                // Fully zoomed out at the newest bar, so there is nothing to do.
                                if (EndXSer == CandleSource[CandleSource.Count - 1].XSerial && StartXSer == 0) { isAreaZoom = false; Keyboard.Focus(this); return; }
                                else if (EndXSer == CandleSource[CandleSource.Count - 1].XSerial)
                                {
                                    isAreaZoom = false;
                                    // Example: a start of 50 moves to 30 with a step of 20. A
                                    // start of 15 goes to 0.
                                    if ((StartXSer) > zoomNumbers)
                                    {
                                        StartXSer -= zoomNumbers;
                                    }
                                    else
                                    {
                                        StartXSer = 0;
                                    }
                                }
                                else
                                {
                                    // Zooming out away from the newest bar extends the end by one
                                    // step, capped at CandleSource.Count - 1.
                                    if ((EndXSer) <= CandleSource.Count - 1 - zoomNumbers)
                                    {
                                        EndXSer = EndXSer + zoomNumbers;
                                    }
                                    else
                                    {
                                        EndXSer = CandleSource.Count - 1;
                                    }
                                }

                                GetDrawingData_keydown(StartXSer, EndXSer);
                                Keyboard.Focus(this);
                            }
                            break;
                        }
                    case Key.Right:
                        {
                            // The first Right press without a crosshair starts at the window's
                            // first bar. Stepping past the end slides the whole window right by
                            // one until the newest bar is reached.
                            isScrollChanged = true; isUpOrDownKeyDown = false; isRightOrLeftKeydown = true; xserKeydown = xserKeydown + 1;
                            // When crosshair mode starts here, the increment above is discarded
                            // and the crosshair starts at StartXSer.
                            if (!IsMouseDoubleClick) { xserKeydown = StartXSer; SetWinPopPosition(); IsMouseDoubleClick = true; }
                            if (xserKeydown < StartXSer) { xserKeydown = StartXSer; }
                            if (xserKeydown > EndXSer)
                            {
                                // Example: window 100..200 with the crosshair stepping to 201 and
                                // the newest serial at 250 becomes 101..201, with the crosshair on
                                // 201.
                                EndXSer = EndXSer + 1;
                                if (EndXSer > CandleSource[CandleSource.Count - 1].XSerial)
                                {
                                    EndXSer = CandleSource[CandleSource.Count - 1].XSerial;
                                    xserKeydown = EndXSer;
                                    GetingPopWinData(xserKeydown);
                                }
                                // Once the end reaches the newest serial, the start stops moving,
                                // so the window stops sliding at the newest bar.
                                if (EndXSer != CandleSource[CandleSource.Count - 1].XSerial)
                                {
                                    StartXSer = StartXSer + 1;
                                }
                                xserKeydown = EndXSer;
                                GetDrawingData_keydown(StartXSer, xserKeydown);
                            }
                            // MousePosition mirrors the keyboard crosshair, so bindings see the
                            // same serial as for mouse moves.
                            MousePosition = xserKeydown;
                            GetingPopWinData(xserKeydown);
                            break;
                        }
                    case Key.Left:
                        {
                            isScrollChanged = true; isRightOrLeftKeydown = true; xserKeydown = xserKeydown - 1;
                            // The first Left press starts at the window's last bar. Stepping
                            // before the start slides the window left by one until serial 0.
                            if (!IsMouseDoubleClick) { xserKeydown = EndXSer; SetWinPopPosition(); IsMouseDoubleClick = true; }
                            if (xserKeydown < StartXSer)
                            {
                                // Example: window 100..200 with the crosshair stepping to 99
                                // becomes 99..199, with the crosshair on 99. At a start of 0 the
                                // window stays put and the crosshair stays on 0.
                                StartXSer = StartXSer - 1;
                                if (StartXSer < 0) { StartXSer = 0; xserKeydown = StartXSer; }
                                if (StartXSer != 0)
                                {
                                    EndXSer = EndXSer - 1;
                                }
                                xserKeydown = StartXSer;
                                GetDrawingData_keydown(xserKeydown, EndXSer);
                            }
                            MousePosition = xserKeydown;
                            GetingPopWinData(xserKeydown);
                            Keyboard.Focus(this);
                            break;
                        }
                    default:
                        {
                            Keyboard.Focus(this);
                            break;
                        }
                }
                try
                {
                    // Once the window ends on the newest bar, the scroll flag is cleared.
                    if (EndXSer == CandleSource.LastOrDefault().XSerial) { isScrollChanged = false; }
                }
                catch (Exception)
                {
                }
                e.Handled = true;

            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        private void GetDrawingData_keydown(int startXSer, int endXSer)
        {

            try
            {
                // The new window must span at least zoomNumbers serials. Otherwise StartXSer and
                // EndXSer snap back to the first and last serials of the data already drawn, which
                // undoes the caller's change. With zoomNumbers 20, a request for 100..115 is
                // rejected and 100..120 is accepted.
                if (CandleSource != null && CandleSource.Count != 0 && Math.Abs(startXSer - endXSer) >= zoomNumbers)
                {
                    // Unlike GetDrawingData, this takes its bounds from the caller and also redoes
                    // the overlays, the scales and the drawing itself.
                    CandleLine candle = new CandleLine(new ObservableCollection<CandlePoint>(CandleSource.ToList().FindAll(n => n.XSerial >= startXSer && n.XSerial <= endXSer)));
                    DrawingCandleData = candle;
                    GetMADrawingData();
                    InitDrawing();
                    Drawing();
                }
                else
                {
                    // This branch reads DrawingCandleData[0], so it needs the current drawn window
                    // to be non-empty.
                    StartXSer = DrawingCandleData[0].XSerial;
                    EndXSer = DrawingCandleData[DrawingCandleData.Count - 1].XSerial;
                }
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        //区域统计
        private void AreaCounting_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // A new statistics window is created each time. Its button handlers are removed
                // when that window unloads.
                winAreaCount = new WinAreaCount();
                winAreaCount.leftbtn_DIV.Click += Leftbtn_DIV_Click;
                winAreaCount.leftbtn_Add.Click += Leftbtn_Add_Click;
                winAreaCount.rightbtn_DIV.Click += Rightbtn_DIV_Click;
                winAreaCount.rightbtn_Add.Click += Rightbtn_Add_Click;
                // The statistics cover the serial range saved by the last mouse-up. The window is
                // placed at half the control's width and height, taken as screen coordinates.
                AreaCountingChanged(xSerStart, xSerEnd);
                winAreaCount.Left = this.ActualWidth / 2;
                winAreaCount.Top = this.ActualHeight / 2;
                winAreaCount.Show();
                winAreaCount.Unloaded += WinAreaCount_Unloaded;
                // Clearing the flag lets a later mouse leave or focus loss hide the rectangle.
                isAreaCountRectShow = false;

            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        private void WinAreaCount_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // When the statistics window unloads, the selection rectangle is removed from the
                // chart as well.
                FocusCanvas.RemoveVisual("4AreaCountRect");
                // The window that unloads is the sender; the field may already hold a newer one.
                WinAreaCount win = (WinAreaCount)sender;
                win.leftbtn_DIV.Click -= Leftbtn_DIV_Click;
                win.leftbtn_Add.Click -= Leftbtn_Add_Click;
                win.rightbtn_DIV.Click -= Rightbtn_DIV_Click;
                win.rightbtn_Add.Click -= Rightbtn_Add_Click;
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }
        /// <summary>
        /// Computes statistics over the drawn bars whose serials lie in startser..endser inclusive
        /// and puts them in the statistics window's DataContext. Only bars inside the current
        /// window count. When no bar exists at endser, the previous DataContext stays.
        /// </summary>
        private void AreaCountingChanged(int startser, int endser)
        {
            try
            {
                if (DrawingCandleData == null || DrawingCandleData.Count == 0)
                {
                    winAreaCount.DataContext = new CountingModel();
                    return;
                }
                var candles = DrawingCandleData.ToList().FindAll(n => n.XSerial >= startser && n.XSerial <= endser);
                var start = candles.Find(n => n.XSerial == startser);
                var end = candles.Find(n => n.XSerial == endser);
                if (end != null)
                {
                    // If no previous close is set, the first open of the whole source is used.
                    // AreaAmplitude is measured against it: a base of 100 and an end close of 105
                    // give 5.
                    if (ClosePrice == 0.0)
                    {
                        ClosePrice = CandleSource.FirstOrDefault().Open;
                    }
                    // YangLine counts bars with the open below the close, YinLine those above it
                    // and PingLine those equal. Opens 9, 12, 11 with closes 10, 11, 11 give 1, 1
                    // and 1. AreaAverage is rounded to the digit count that
                    // MathsHelper.DecaiamlNumberLengths returns for ClosePrice.
                    CountingModel model = new CountingModel
                    {
                        StartTime = start.Time,
                        EndTime = end.Time,
                        LineNumber = candles.Count,
                        StartPrice = start.Close,
                        EndPrice = end.Close,
                        HighPrice = candles.Max(n => n.High),
                        LowPrice = candles.Min(n => n.Low),
                        AreaAverage = Math.Round(candles.Average(n => n.Close), MathsHelper.DecaiamlNumberLengths(ClosePrice)),
                        AllVolume = candles.Sum(n => n.Volume),
                        AreaAmplitude = (end.Close - ClosePrice) / ClosePrice * 100,
                        YangLine = candles.FindAll(n => n.Open < n.Close).Count,
                        YinLine = candles.FindAll(n => n.Open > n.Close).Count,
                        PingLine = candles.FindAll(n => n.Open == n.Close).Count,
                    };
                    winAreaCount.DataContext = model;
                }

            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Each of the four buttons moves one edge of the selection by one serial, then recomputes
        /// the statistics and redraws the rectangle. This one moves the right edge right, up to
        /// EndXSer.
        /// </summary>
        private void Rightbtn_Add_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (xSerEnd < EndXSer)
                {
                    xSerEnd++;
                }
                else
                {
                    xSerEnd = EndXSer;
                }
                AreaCountingChanged(xSerStart, xSerEnd);
                AreaCountingRect(xSerStart, xSerEnd);
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Moves the right edge left, down to StartXSer.
        /// </summary>
        private void Rightbtn_DIV_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (xSerEnd > StartXSer)
                {
                    xSerEnd--;
                }
                else
                {
                    xSerEnd = StartXSer;
                }
                AreaCountingChanged(xSerStart, xSerEnd);
                AreaCountingRect(xSerStart, xSerEnd);
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Moves the left edge right, up to EndXSer.
        /// </summary>
        private void Leftbtn_Add_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (xSerStart < EndXSer)
                {
                    xSerStart++;
                }
                else
                {
                    xSerStart = EndXSer;
                }
                AreaCountingChanged(xSerStart, xSerEnd);
                AreaCountingRect(xSerStart, xSerEnd);
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Moves the left edge left, down to StartXSer.
        /// </summary>
        private void Leftbtn_DIV_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The selection edges are kept between StartXSer and EndXSer.
                if (xSerStart > StartXSer)
                {
                    xSerStart--;
                }
                else
                {
                    xSerStart = StartXSer;
                }
                AreaCountingChanged(xSerStart, xSerEnd);
                AreaCountingRect(xSerStart, xSerEnd);
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }
        /// <summary>
        /// Redraws the selection rectangle from the slot positions of the selected serials.
        /// Example: serials 160..180 with StartXSer 150 and 10 px slots span x from 100 to 300.
        /// </summary>
        private void AreaCountingRect(int startser, int endser)
        {
            try
            {
                FocusCanvas.RemoveVisual("4AreaCountRect");
                if (DrawingCandleData == null || DrawingCandleData.Count == 0)
                { return; }
                DrawingContext drawingContext = FocusCanvas.GetVisualFromKey("4AreaCountRect").RenderOpen();
                var start = DrawingCandleData.ToList().Find(n => n.XSerial == startser);
                var end = DrawingCandleData.ToList().Find(n => n.XSerial == endser);
                // The redrawn rectangle covers the selected serials horizontally but keeps the
                // dragged Y positions.
                Point startp = new Point(Math.Abs(start.XSerial - StartXSer) * PerPointWidth, startPoint.Y);
                Point endp = new Point(Math.Abs(end.XSerial - StartXSer) * PerPointWidth, endPoint.Y);
                drawingContext.DrawRectangle(null, new Pen(DicDrawingTools.White, DicDrawingTools.ThicknessDefault), new Rect(startp, endp));
                drawingContext.Close();
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        //区域统计 放大
        private void Zoom_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Area zoom is refused in minute-trend mode and without data; the rectangle is
                // still cleared.
                if (CandleSource == null || CandleSource.Count == 0 || DrawingCandleData == null || DrawingCandleData.Count == 0 || MinuteTrend == "分时")
                {
                    FocusCanvas.RemoveVisual("4AreaCountRect");
                    return;
                }
                // Zooming needs more than zoomNumbers bars on screen and a selection at least
                // zoomNumbers wide. Otherwise only the rectangle is cleared.
                if (DrawingCandleData.Count <= zoomNumbers || Math.Abs(xSerStart - xSerEnd) < zoomNumbers)
                {
                    FocusCanvas.RemoveVisual("4AreaCountRect");
                    return;
                }
                // Example: with zoomNumbers 20, a selection of 160..185 becomes the new window,
                // while 160..175 is too narrow and only clears the rectangle.
                StartXSer = xSerStart; EndXSer = xSerEnd;
                if (StartXSer <= 0) { StartXSer = 0; }
                if (EndXSer >= CandleSource[CandleSource.Count - 1].XSerial) { EndXSer = CandleSource[CandleSource.Count - 1].XSerial; }
                // This flag keeps GetDrawingData from rebuilding the window on each update. It is
                // cleared once the window's end reaches the newest bar again, or when the product
                // or cycle changes.
                isAreaZoom = true;
                GetDrawingData_keydown(StartXSer, EndXSer);
                FocusCanvas.RemoveVisual("4AreaCountRect");
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        /// <summary>
        /// Maps the clicked item's header text to a LineType. An unrecognised header falls back to
        /// LineType.CandleLine.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                MenuItem menu = (MenuItem)sender;
                LineType linetype = LineType.CandleLine;
                switch (menu.Header.ToString())
                {
                    case "K线图":
                        {
                            linetype = LineType.CandleLine;
                            break;
                        }
                    case "实心线":
                        {
                            linetype = LineType.CandleLine_Soild;
                            break;
                        }
                    case "美国线":
                        {
                            linetype = LineType.USALine;
                            break;
                        }
                    case "宝塔线":
                        {
                            linetype = LineType.TowerLine;
                            break;
                        }

                }
                // The header text becomes the title line. Setting CandleType redraws the chart
                // through its change callback.
                MainLineTypeStr = menu.Header.ToString();
                // If CandleType already holds this value, no change callback runs and nothing is
                // redrawn.
                CandleType = linetype;
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                // Tips and the selection stay when the pointer moves onto the popup or a selection
                // is pending.
                if (winpop.IsMouseOver || isAreaCountRectShow) { e.Handled = true; return; }
                winpop.Visibility = Visibility.Collapsed;
                FocusCanvas.RemoveVisual("4AreaCountRect");
                valueTipTextBlock.Visibility = Visibility.Collapsed;
                timeTipTextBlock.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }
        //指标窗体没有消失，主图窗体切换后会自动隐藏十字光标   
        private void UserControl_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same rule as for mouse leave: tips and the selection are hidden only when the
                // pointer is not over the popup and no selection is pending.
                if (winpop.IsMouseOver || isAreaCountRectShow) { e.Handled = true; return; }
                winpop.Visibility = Visibility.Collapsed;
                FocusCanvas.RemoveVisual("4AreaCountRect");
                valueTipTextBlock.Visibility = Visibility.Collapsed;
                timeTipTextBlock.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }

        ////区域统计
        int xSerStart, xSerEnd;
        /// <summary>
        /// The most recent statistics window. The edge buttons update it through this field.
        /// </summary>
        private WinAreaCount winAreaCount;
        private bool isAreaZoom = false;
        /// <summary>
        /// Absolute serial of the keyboard crosshair. It is 0 while crosshair mode is off.
        /// </summary>
        int xserKeydown = 0;
        /// <summary>
        /// zoomNumbers is both the zoom step and the narrowest window allowed. MaxDays bounds the
        /// minute-trend day count.
        /// </summary>
        int zoomNumbers = 20, MaxDays = 5;//缩放个数
        #region Ind Chart Selection
        /// <summary>
        /// Rescales and repaints with the current window; the window itself is not rebuilt.
        /// </summary>
        private static void OnCandleLineTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {

                if (e.NewValue != null)
                { var kline = (CandleChart)d; kline.InitDrawing(); kline.Drawing(); }
            }
            catch (Exception ex)
            { Logger.Error(MethodBase.GetCurrentMethod().Name, ex); }
        }
        #endregion
    }
}
