/*
 * Draws an indicator sub-chart (such as MACD or VOL) on the `indCanvas` canvas and keeps a title
 * list of per-line values for the `titlelist` list view. A change to `DrawFlg` runs the full
 * pipeline. `GetIndDrawingData` cuts each `IndSource` line to the `StartXser`..`EndXser` window.
 * `InitDrawing` derives the value range, grid step, pixel scale and titles from that window.
 * `Drawing` then renders the grid and the indicator lines into keyed canvas visuals. The scaling
 * fields (`MaxDrawingPrice_ind`, `MaxDif_ind`, `RowValue_ind`, `PerPriceHeight`, `zeroHeight`) are
 * shared state, so each step reads what the previous one wrote. A change to `MouseMoveXser` only
 * rebuilds the title values at that x serial. `Loaded` and `SizeChanged` re-run `InitDrawing` and
 * `Drawing` on the already-sliced data.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Torvavan.Common;
using Torvavan.Models;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.ComponentModel;
using System.Collections.Generic;

namespace ObtaRio
{
    public partial class CandleIndChart : UserControl, INotifyPropertyChanged
    {
        #region 依赖属性
        /// <summary>
        /// The x serial under the mouse; every change rebuilds `IndLineList` with each line's value
        /// at that serial.
        /// </summary>
        public static readonly DependencyProperty MouseMoveXserProperty =
             DependencyProperty.Register("MouseMoveXser", typeof(int), typeof(CandleIndChart),
             new PropertyMetadata(0, OnMoveXserChanged));

        /// <summary>
        /// Unboxes the new serial to `int` and hands it to `GetTitleByXser` on the changed control.
        /// Any exception is logged and swallowed, so a bad value leaves the previous titles in
        /// place.
        /// </summary>
        private static void OnMoveXserChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                if (e.NewValue != null)
                {
                    int ser = (int)e.NewValue;
                    CandleIndChart container = (CandleIndChart)d;                  
                    container.GetTitleByXser(ser);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Acts as a redraw trigger: its value is never read, only its change matters. WPF calls
        /// the callback only when the value actually changes, so setting the same number twice does
        /// not redraw.
        /// </summary>
        public static readonly DependencyProperty DrawFlgProperty =
             DependencyProperty.Register("DrawFlg", typeof(int), typeof(CandleIndChart),
             new PropertyMetadata(0, OnDrawFlgChanged));

        /// <summary>
        /// The order matters. `GetIndDrawingData` must slice the window first, because
        /// `InitDrawing` computes the range and scale from that slice, and `Drawing` uses the
        /// scale. Swapping the calls would draw fresh points with the previous pass's scale.
        /// </summary>
        private static void OnDrawFlgChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                if (e.NewValue != null)
                {
                    CandleIndChart container = (CandleIndChart)d;
                    container.GetIndDrawingData();
                    container.InitDrawing();
                    container.Drawing();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        public int DrawFlg
        {
            get { return (int)GetValue(DrawFlgProperty); }
            set { SetValue(DrawFlgProperty, value); }
        }

        /// <summary>
        /// `StartXser` and `EndXser` form an inclusive window of x serials; only points inside it
        /// are drawn and scaled.
        /// </summary>
        public static readonly DependencyProperty StartXserProperty =
             DependencyProperty.Register("StartXser", typeof(int), typeof(CandleIndChart),
             new PropertyMetadata(0));

        public int StartXser
        {
            get { return (int)GetValue(StartXserProperty); }
            set { SetValue(StartXserProperty, value); }
        }

        public static readonly DependencyProperty EndXserProperty =
             DependencyProperty.Register("EndXser", typeof(int), typeof(CandleIndChart),
             new PropertyMetadata(0));

        public int EndXser
        {
            get { return (int)GetValue(EndXserProperty); }
            set { SetValue(EndXserProperty, value); }
        }

        public static readonly DependencyProperty TextSpaceWidthProperty =
             DependencyProperty.Register("TextSpaceWidth", typeof(double), typeof(CandleIndChart),
             new PropertyMetadata(0.0));

        public double TextSpaceWidth
        {
            get { return (double)GetValue(TextSpaceWidthProperty); }
            set { SetValue(TextSpaceWidthProperty, value); }
        }
               
        public int MouseMoveXser
        {
            get { return (int)GetValue(MouseMoveXserProperty); }
            set { SetValue(MouseMoveXserProperty, value); }
        }

        public static readonly DependencyProperty IndSourceNameProperty =
            DependencyProperty.Register("IndSourceName", typeof(string), typeof(CandleIndChart),
            new PropertyMetadata("MACD"));

        public string IndSourceName
        {
            get { return (string)GetValue(IndSourceNameProperty); }
            set { SetValue(IndSourceNameProperty, value); }
        }

        /// <summary>
        /// Title entries (name, colour, value), one per indicator line. They are always replaced by
        /// a new list rather than edited in place, so the binding sees each change.
        /// </summary>
        public static DependencyProperty IndLineListProperty =
                   DependencyProperty.Register("IndLineList", typeof(List<IndTitleModel>), typeof(CandleIndChart),
                   new PropertyMetadata(null));

        public List<IndTitleModel> IndLineList
        {
            get { return (List<IndTitleModel>)GetValue(IndLineListProperty); }
            set { SetValue(IndLineListProperty, value); }
        }
        /// <summary>
        /// One `CandleLine` per indicator line. Index j lines up with the j-th line name from
        /// `GetIndLineName` and the j-th brush in `LineBrushes`.
        /// </summary>
        public static readonly DependencyProperty IndSourceProperty = DependencyProperty.Register("IndSource", typeof(ObservableCollection<CandleLine>), typeof(CandleIndChart), new PropertyMetadata(null));

        /// <summary>
        /// Horizontal pixels per data point, passed unchanged to every `DicDrawingTools` draw call.
        /// </summary>
        public static readonly DependencyProperty PerPointWidthProperty =
         DependencyProperty.Register("PerPointWidth", typeof(double), typeof(CandleIndChart),
         new PropertyMetadata(1.0));

        public double PerPointWidth
        {
            get { return (double)GetValue(PerPointWidthProperty); }
            set { SetValue(PerPointWidthProperty, value); }
        }
        public ObservableCollection<CandleLine> IndSource
        {
            get { return (ObservableCollection<CandleLine>)GetValue(IndSourceProperty); }
            set { SetValue(IndSourceProperty, value); }
        }

        /// <summary>
        /// `Name` selects the line names and the special VOL scaling. `Lines` chooses how each line
        /// is drawn and is filled by `Init` when it is still null.
        /// </summary>
        internal static readonly DependencyProperty IndConfigProperty =
           DependencyProperty.Register("IndConfig", typeof(IndicatorModel), typeof(CandleIndChart),
           new PropertyMetadata(null));

        public IndicatorModel IndConfig
        {
            get { return (IndicatorModel)GetValue(IndConfigProperty); }
            set { SetValue(IndConfigProperty, value); }
        }

        public static readonly DependencyProperty TimeSourceProperty = DependencyProperty.Register("TimeSource", typeof(CandleLine), typeof(CandleIndChart), new PropertyMetadata());

        #endregion

        #region change funtion
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Stores the value and raises `PropertyChanged` only when it differs according to
        /// `Equals`. Returns true on a change, false when equal or on error.
        /// </summary>
        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName]String propertyName = null)
        {
            try
            {
                if (Equals(storage, value))
                {
                    return false;
                }

                storage = value;
                OnPropertyChanged(propertyName);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
            return false;
        }

        /// <summary>
        /// Raises `PropertyChanged` with the caller's member name when no name is given.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            try
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Binds `titlelist.ItemsSource` to this control's own `IndLineList`, so each new list
        /// assigned to it shows up in the title bar.
        /// </summary>
        private void SetBinding()
        {
            try
            {
                Binding b1 = new Binding("IndLineList") { Source = this };
                titlelist.SetBinding(ListView.ItemsSourceProperty, b1);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        #endregion
        public CandleIndChart()
        {
            this.InitializeComponent();
        }

        //保存绘图数据
        private List<CandleLine> IndDrawingData
        {
            get;
            set;
        }
        /// <summary>
        /// Canvas size captured by `InitBasicDrawingPro`; the grid uses these cached values, not
        /// the live `ActualWidth` and `ActualHeight`.
        /// </summary>
        private double canvasHeight;
        private double canvasWidth;
        private double offsetX;
        private double offsetY;
        /// <summary>
        /// Number of grid rows the padded value span is divided into; `InitBasicDrawingPro` sets it
        /// to 3.
        /// </summary>
        private int Rows_ind;
        /// <summary>
        /// Smallest and largest values in the window. Both start at 0, so the range always includes
        /// zero.
        /// </summary>
        private double maxPrice_ind;
        private double minPrice_ind;
        /// <summary>
        /// Pixels per one unit of indicator value: `canvasHeight / MaxDif_ind`.
        /// </summary>
        private double PerPriceHeight;

        /// <summary>
        /// `MaxDif_ind` is the value span the canvas height covers, padding included.
        /// `MaxDrawingPrice_ind` is the value drawn at y = 0. `RowValue_ind` is the grid step.
        /// `zeroHeight` is the y pixel of value 0.
        /// </summary>
        private double MaxDif_ind;
        private double MaxDrawingPrice_ind;
        private double RowValue_ind;
        private double zeroHeight;
        private DateTime startTime;
        private DateTime endTime;

        //绘图基本参数
        private Brush foreground = DicDrawingTools.Foreground;
        /// <summary>
        /// Text and grid-line styling taken from the shared `DicDrawingTools` defaults.
        /// </summary>
        private int fontsize = DicDrawingTools.FontSize;
        private FontWeight fontweight = DicDrawingTools.FontWeight_Normal;
        private SolidColorBrush linecolor = new SolidColorBrush(DicDrawingTools.CrossLineColor);
        //time流比例
        private int zoomNumbers = 5;

        /// <summary>
        /// Skips everything before layout, while the canvas has no size. Each later step depends on
        /// the one before it: the min/max feed `GetRowValue`, which sets the `MaxDif_ind` that
        /// `GetPerPriceHeight` divides by.
        /// </summary>
        private void InitDrawing()
        {
            try
            {
                if (indCanvas.ActualHeight <= 0 || indCanvas.ActualWidth <= 0)
                {
                    return;
                }

                InitBasicDrawingPro();
                GetIndMaxAndMinValue();
                GetRowValue();
                GetPerPriceHeight();
                GetIndTitle();
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Draws the grid before the lines. `CrossLine` runs synchronously and sets `zeroHeight`,
        /// which the queued `DrawIndicatorLines` later passes to the bar and vertical-line drawers.
        /// </summary>
        private void Drawing()
        {
            try
            {
                if (indCanvas.ActualHeight <= 0 || indCanvas.ActualWidth <= 0)
                {
                    return;
                }
                CrossLine();
                DrawIndicatorLines();
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Builds one output line per source line, so index alignment with names and colours is
        /// kept. Each line keeps only points with `StartXser &lt;= XSerial &lt;= EndXser`; for
        /// example, a window of 100..199 keeps serials 100 through 199 inclusive. A null or empty
        /// `IndSource` yields an empty list.
        /// </summary>
        private void GetIndDrawingData()
        {
            try
            {
                IndDrawingData = new List<CandleLine>();

                if (IndSource != null && IndSource.Count != 0)
                {
                    for (int i = 0; i < this.IndSource.Count; i++)
                    {
                        List<CandlePoint> point = IndSource[i].ToList().FindAll(n => n.XSerial >= StartXser && n.XSerial <= EndXser);
                        if (point != null)
                        {
                            CandleLine drawingline = new CandleLine(new System.Collections.ObjectModel.ObservableCollection<CandlePoint>(point));
                            IndDrawingData.Add(drawingline);
                        }
                        else
                        {
                            IndDrawingData.Add(new CandleLine());
                        }
                    }
                }
                else
                {
                    IndDrawingData = new List<CandleLine>() { };
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Caches the current canvas size and fixes the grid at three rows.
        /// </summary>
        private void InitBasicDrawingPro()
        {
            try
            {
                canvasHeight = indCanvas.ActualHeight;
                canvasWidth = indCanvas.ActualWidth;
                Rows_ind = 3;
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Because both bounds start at 0, positive-only data keeps `min = 0` and negative-only
        /// data keeps `max = 0`. For example, values 5..20 give max 20 and min 0. For VOL the
        /// minimum is forced to 0 even if some values are negative. Null or empty lines are
        /// skipped.
        /// </summary>
        private void GetIndMaxAndMinValue()
        {
            this.maxPrice_ind = 0;
            this.minPrice_ind = 0;
            try
            {
                if (IndDrawingData != null && IndDrawingData.Count != 0)
                {
                    for (int i = 0; i < IndDrawingData.Count; i++)
                    {
                        if (IndDrawingData[i] != null && IndDrawingData[i].Count != 0)
                        {
                            this.maxPrice_ind = maxPrice_ind > IndDrawingData[i].Max(n => n.Price) ? maxPrice_ind : IndDrawingData[i].Max(n => n.Price);
                            this.minPrice_ind = minPrice_ind < IndDrawingData[i].Min(n => n.Price) ? minPrice_ind : IndDrawingData[i].Min(n => n.Price);
                        }
                    }

                    if (IndConfig != null && IndConfig.Name == "VOL")
                    {
                        this.minPrice_ind = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// For non-VOL indicators, adds 15% beyond each extreme. When one bound is 0, it becomes
        /// minus 10% of the other so zero is not the edge. For example, max 20 and min 0 give min
        /// -2, `MaxDrawingPrice` 23, `MaxDif` 23 + 2.3 = 25.3, and a row of about 8.43. VOL, or a
        /// null `IndConfig`, keeps the raw span without padding.
        /// </summary>
        private void GetRowValue()
        {
            try
            {
                if (Rows_ind == 0)
                {
                    return;
                }
                double edge = 0.15;
                MaxDif_ind = Math.Abs(minPrice_ind - maxPrice_ind);

                if (IndConfig != null && IndConfig.Name != "VOL")
                {
                    if (MaxDif_ind != 0)
                    {
                        // Only one of these two branches can fire: when `MaxDif` is non-zero and
                        // the range includes zero, both bounds cannot be 0 at once.
                        if (minPrice_ind == 0)
                        {
                            minPrice_ind = -1 * maxPrice_ind * 0.1;
                        }
                        if (maxPrice_ind == 0)
                        {
                            maxPrice_ind = -1 * minPrice_ind * 0.1;
                        }
                        MaxDif_ind = maxPrice_ind * (1 + Math.Sign(maxPrice_ind) * edge) - minPrice_ind * (1 - Math.Sign(minPrice_ind) * edge);
                        MaxDrawingPrice_ind = maxPrice_ind * (1 + Math.Sign(maxPrice_ind) * edge);
                        RowValue_ind = MaxDif_ind / Rows_ind;
                    }
                    else
                    {
                        // Flat data (max equals min) gets an arbitrary span of 10 centred on zero.
                        // The step is the integer 10 / 3 = 3, plus 1, giving 4.
                        MaxDif_ind = 10;
                        maxPrice_ind = MaxDif_ind / 2;
                        MaxDrawingPrice_ind = maxPrice_ind;
                        RowValue_ind = Convert.ToInt32(MaxDif_ind) / Rows_ind + 1;
                    }
                }
                else
                {
                    if (MaxDif_ind != 0)
                    {
                        MaxDrawingPrice_ind = maxPrice_ind;
                        RowValue_ind = MaxDif_ind / Rows_ind;
                    }
                    else
                    {
                        // Flat VOL data gets a span of 10 from 0 to 10 with a step of 4, computed
                        // the same way as the non-VOL flat case.
                        MaxDif_ind = 10;
                        MaxDrawingPrice_ind = 10;
                        RowValue_ind = Convert.ToInt32(MaxDif_ind) / Rows_ind + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Continuing the example, a 120-pixel canvas with `MaxDif` 25.3 gives about 4.74 pixels
        /// per unit. `GetRowValue` leaves `MaxDif_ind` non-zero in all of its branches.
        /// </summary>
        private void GetPerPriceHeight()
        {
            try
            {
                PerPriceHeight = canvasHeight / MaxDif_ind;
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Queues the work on a task that marshals back to the UI thread, so `IndLineList` is
        /// assigned on the dispatcher thread after `InitDrawing` has returned. Each title shows the
        /// last point of its window.
        /// </summary>
        private void GetIndTitle()
        {
            try
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        if (IndConfig == null)
                        {
                            return;
                        }
                        List<IndTitleModel> tempTitlelist = new List<IndTitleModel>();
                        List<Brush> lineColor = DicDrawingTools.LineBrushes;
                        string[] indname = DicDrawingTools.GetIndLineName(IndConfig.Name);

                        if (IndDrawingData != null && IndDrawingData.Count != 0)
                        {
                            // Titles are built only when the number of lines equals the number of
                            // names; on a mismatch `IndLineList` becomes an empty list. An empty
                            // line still gets an entry with value 0.
                            if (IndDrawingData.Count == indname.Length)
                            {
                                for (int j = 0; j < IndDrawingData.Count; j++)
                                {
                                    if (IndDrawingData[j] != null && IndDrawingData[j].Count != 0)
                                    {
                                        tempTitlelist.Add(new IndTitleModel { ForeColor = lineColor[j], IndName = indname[j], IndValue = IndDrawingData[j][IndDrawingData[j].Count - 1].Price });
                                    }
                                    else
                                    {
                                        tempTitlelist.Add(new IndTitleModel { ForeColor = lineColor[j], IndName = indname[j], IndValue = 0 });
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With no data in the window, each name is still listed with value 0.
                            // This relies on `LineBrushes` holding at least as many brushes as
                            // there are names.
                            tempTitlelist = new List<IndTitleModel>();
                            if (indname != null && indname.Length != 0)
                            {
                                for (int j = 0; j < indname.Length; j++)
                                {
                                    tempTitlelist.Add(new IndTitleModel { ForeColor = lineColor[j], IndName = indname[j], IndValue = 0 });
                                }
                            }
                        }
                        IndLineList = tempTitlelist;
                        return;
                    });
                });
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Reads from the full `IndSource`, not the windowed copy, so any serial can be shown. A
        /// line without a point at `xser` shows 0. A null or empty line gets no entry at all, which
        /// shortens the list. Uses j for both the name and the brush, so those arrays must be at
        /// least as long as `IndSource`.
        /// </summary>
        private void GetTitleByXser(int xser)
        {
            try
            {
                if (IndConfig == null)
                {
                    return;
                }
                List<IndTitleModel> tempTitlelist = new List<IndTitleModel>();
                List<Brush> lineColor = DicDrawingTools.LineBrushes;
                string[] indname = DicDrawingTools.GetIndLineName(IndConfig.Name);
                if (IndSource == null || IndSource.Count == 0)
                {
                    return;
                }

                for (int j = 0; j < IndSource.Count; j++)
                {
                    if (IndSource[j] != null && IndSource[j].Count != 0)
                    {
                        CandlePoint kp = IndSource[j].ToList().Find(n => n.XSerial == xser);
                        if (kp != null)
                        {
                            tempTitlelist.Add(new IndTitleModel { IndName = indname[j], ForeColor = lineColor[j], IndValue = kp.Price });
                        }
                        else
                        {
                            tempTitlelist.Add(new IndTitleModel { IndName = indname[j], ForeColor = lineColor[j], IndValue = 0 });
                        }
                    }                    
                }
                IndLineList = tempTitlelist;
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
        //绘制网状线
        private void CrossLine()
        {
            try
            {
                // Draws the horizontal grid and its value labels into the canvas visual keyed
                // `0CrossLine`. A value maps to y = |val - MaxDrawingPrice_ind| * PerPriceHeight,
                // so `MaxDrawingPrice_ind` sits at the top. Labels are placed to the left of
                // `offsetX`, with a width estimated from the character count times
                // `OneFontWidthDefault`.
                this.Dispatcher.Invoke(() =>
                {
                    if (canvasHeight <= 0 || canvasWidth <= 0 || IndConfig == null)
                    {
                        return;
                    }
                    DrawingContext dc = indCanvas.GetVisualFromKey("0CrossLine").RenderOpen();
                    System.Windows.Media.Pen myPen = new System.Windows.Media.Pen(linecolor, DicDrawingTools.ThicknessDefault);
                    myPen.Freeze();

                    // The y pixel of value 0; in the example, 23 * 4.74 gives about 109.
                    this.zeroHeight = Math.Abs(0 - MaxDrawingPrice_ind) * PerPriceHeight;
                    double val = 0;

                    // Lines start at 0 and step upward by `RowValue_ind`. In the example, values
                    // 0, 8.43 and 16.87 fall at y ≈ 109, 69 and 29. A line exactly at y = 0, or
                    // outside the canvas, is not drawn.
                    while (val < MaxDrawingPrice_ind)//绘制网格正向
                    {
                        double upY = Math.Abs(val - MaxDrawingPrice_ind) * PerPriceHeight;
                        // VOL labels are integers and other indicators show two decimals. A label
                        // too close to the bottom is pinned above the lower edge and always uses
                        // two decimals.
                        string twText = IndConfig.Name == "VOL" ? val.ToString("#0") : val.ToString("#0.00");
                        if (upY > 0 && upY < canvasHeight)
                        {
                            dc.DrawLine(myPen, new System.Windows.Point(0 + offsetX, upY), new System.Windows.Point(canvasWidth + offsetX, upY));
                            if (upY < canvasHeight - DicDrawingTools.TextOffsetY)
                            {
                                dc.DrawText(DicDrawingTools.DrawText(twText, this.foreground, fontsize, fontweight), new System.Windows.Point(0 + offsetX - (twText.Length + 1) * DicDrawingTools.OneFontWidthDefault, upY - DicDrawingTools.TextOffsetY));
                            }
                            else
                            {
                                dc.DrawText(DicDrawingTools.DrawText(val.ToString("#0.00"), this.foreground, fontsize, fontweight), new System.Windows.Point(0 + offsetX - (val.ToString("#0.00").Length + 1) * DicDrawingTools.OneFontWidthDefault, canvasHeight - 2 * DicDrawingTools.TextOffsetY));
                            }
                        }
                        val += RowValue_ind;
                    }
                    val = -RowValue_ind;
                    // The lower bound is the minimum less half the padding. In the example, -2 -
                    // (25.3 - 22) / 2 = -3.65, so the first negative step (-8.43) is already below
                    // it and no negative lines are drawn.
                    double downlimit = minPrice_ind - (this.MaxDif_ind - Math.Abs(maxPrice_ind - minPrice_ind)) / 2;
                    while (val > downlimit)//绘制网格负向
                    {
                        double downy = Math.Abs(val - MaxDrawingPrice_ind) * PerPriceHeight;

                        if (downy > 0 && downy < canvasHeight)
                        {
                            dc.DrawLine(myPen, new System.Windows.Point(0 + offsetX, downy), new System.Windows.Point(canvasWidth + offsetX, downy));
                            //绘制刻度文本
                            if (downy < canvasHeight - DicDrawingTools.TextOffsetY)
                            {
                                dc.DrawText(DicDrawingTools.DrawText(val.ToString("#0.00"), this.foreground, fontsize, fontweight), new System.Windows.Point(0 + offsetX - (val.ToString("#0.00").Length + 1) * DicDrawingTools.OneFontWidthDefault, downy - DicDrawingTools.TextOffsetY));
                            }
                            else
                            {
                                dc.DrawText(DicDrawingTools.DrawText(val.ToString("#0.00"), this.foreground, fontsize, fontweight), new System.Windows.Point(0 + offsetX - (val.ToString("#0.00").Length + 1) * DicDrawingTools.OneFontWidthDefault, canvasHeight - 2 * DicDrawingTools.TextOffsetY));
                            }
                        }
                        val -= RowValue_ind;
                    }
                    dc.Close();
                });
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Queued to the UI thread after `CrossLine` has set `zeroHeight`. When the window holds no
        /// data, the `2CandleLine` visual is removed instead of drawn.
        /// </summary>
        private void DrawIndicatorLines()
        {
            try
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        if (IndDrawingData == null || IndDrawingData.Count == 0)
                        {
                            indCanvas.RemoveVisual("2CandleLine");
                            return;
                        }
                        DrawingContext dc = indCanvas.GetVisualFromKey("2CandleLine").RenderOpen();
                        // With a null `IndConfig`, `_lines` stays an empty list, so the count
                        // check below fails and nothing is drawn.
                        List<LineType> _lines = new List<LineType>(IndDrawingData.Count);
                        if (IndConfig != null)
                        {
                            if (IndConfig.Lines == null)
                            {
                                IndConfig.Init(IndDrawingData.Count);
                            }
                            _lines = IndConfig.Lines;
                        }

                        List<Brush> lineColor = DicDrawingTools.LineBrushes;

                        // Lines are drawn only when every data line has a matching `LineType`;
                        // otherwise the context is opened and closed with no content. Empty lines
                        // are skipped.
                        if (IndDrawingData.Count == _lines.Count)
                        {
                            for (int j = 0; j < IndDrawingData.Count; j++)
                            {
                                if (IndDrawingData[j] != null && IndDrawingData[j].Count != 0)
                                {
                                    // Bar and vertical-line styles also receive `zeroHeight`;
                                    // polylines receive their brush and `StartXser`. Any other
                                    // line type falls back to a polyline.
                                    switch (_lines[j])
                                    {
                                        case LineType.BarChart:
                                            DicDrawingTools.DrawBarChart(IndDrawingData[j], dc, PerPointWidth, PerPriceHeight, MaxDrawingPrice_ind, zeroHeight);
                                            break;
                                        case LineType.PolyLine:
                                            DicDrawingTools.DrawPolyLine(IndDrawingData[j], dc, PerPointWidth, PerPriceHeight, MaxDrawingPrice_ind, lineColor[j], StartXser);
                                            break;
                                        case LineType.VerTicalLine:
                                            DicDrawingTools.DrawVerTicalLine(IndDrawingData[j], dc, PerPointWidth, PerPriceHeight, MaxDrawingPrice_ind, zeroHeight, StartXser);
                                            break;
                                        default:
                                            DicDrawingTools.DrawPolyLine(IndDrawingData[j], dc, PerPointWidth, PerPriceHeight, MaxDrawingPrice_ind, lineColor[j], StartXser);
                                            break;
                                    }
                                }
                            }
                        }
                        dc.Close();
                    });
                });

            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Redraws with whatever `IndDrawingData` already holds. It does not re-slice the window;
        /// only a `DrawFlg` change does that.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (IndSource != null)
                {
                    InitDrawing();
                    Drawing();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }


        }

        /// <summary>
        /// Re-reads the canvas size through `InitDrawing`, so the scale and grid follow the new
        /// height. The sliced data is reused as is.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            try
            {
                if (IndSource != null)
                {
                    InitDrawing();
                    Drawing();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Converts a y position on the chart into an indicator value using the current scale,
        /// after removing a fixed 20-pixel edge. Returns 0 if the conversion throws.
        /// </summary>
        public double GetMouseMoveValue(double YLength)
        {
            try
            {
                int chartYEdge = 20;
                return DicDrawingTools.GetPriveValue(YLength - chartYEdge, PerPriceHeight, MaxDrawingPrice_ind);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
            return 0;
        }
    }
}
