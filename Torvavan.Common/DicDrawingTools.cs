using Torvavan.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Media;

namespace Torvavan.Common
{
    public class DicDrawingTools
    {

        /// <summary>
        /// Shared by the static initialisers below. Static fields are initialised in textual order,
        /// so this must stay above every field that calls ConvertFromString, or the type
        /// initialiser would meet a null converter.
        /// </summary>
        public static BrushConverter brushConverter = new BrushConverter();
        /// <summary>
        /// 字体大小
        /// </summary>
        public static int FontSize = 14;
        /// <summary>
        /// 字体-正常
        /// </summary>
        public static FontWeight FontWeight_Normal = FontWeights.Normal;
        /// <summary>
        /// 一个文字的默认宽度
        /// </summary>
        public static int OneFontWidthDefault = 7;
        /// <summary>
        /// 默认画笔颜色
        /// </summary>
        public static Brush Foreground = (Brush)brushConverter.ConvertFromString("#F8F8FF");
        /// <summary>
        /// 文字偏移量
        /// </summary>
        public static int TextSpaceDefault = 9;
        /// <summary>
        /// 默认画笔粗细
        /// </summary>
        public static int ThicknessDefault = 1;
        /// <summary>
        /// 十字星背景色
        /// </summary>
        public static Color CrossLineColor = Color.FromArgb(37, 251, 254, 250);

        /// <summary>
        /// lightWhite (lower case) and LightWhite are separate fields. This one colours vertical
        /// lines whose Price is not positive and the bars of non-rising points in DrawBarChart.
        /// LightWhite is the first entry of LineBrushes.
        /// </summary>
        public static Brush lightWhite = Brushes.WhiteSmoke;
        public static Brush Yellow = Brushes.Yellow;
        public static Brush White = Brushes.White;
        public static Brush GrayWhite = (Brush)brushConverter.ConvertFromString("#cccccc");
        public static Brush ForestGreen = (Brush)brushConverter.ConvertFromString("#99cc66");
        public static Brush LightPink = (Brush)brushConverter.ConvertFromString("#9933ff");
        public static Brush GreenYellow = (Brush)brushConverter.ConvertFromString("#cccc00");
        public static Brush RedPink = (Brush)brushConverter.ConvertFromString("#0066cc");
        public static Brush RedGray = (Brush)brushConverter.ConvertFromString("#ffcccc");
        public static Brush UpColor = (Brush)brushConverter.ConvertFromString("#e50001");
        public static Brush DownColor = (Brush)brushConverter.ConvertFromString("#61be37");
        /// <summary>
        /// In the candle, tick-bar and tower charts, WhiteGreen is the falling colour and RedColor,
        /// the next field, is the rising colour.
        /// </summary>
        public static Brush WhiteGreen = (Brush)brushConverter.ConvertFromString("#00ffff");
        public static Brush RedColor = (Brush)brushConverter.ConvertFromString("#ff0000");
        public static Brush LightWhite = (Brush)brushConverter.ConvertFromString("#fafafa");
        public static Brush LightYellow = (Brush)brushConverter.ConvertFromString("#ffff00");
        public static Brush LightPinkRed = (Brush)brushConverter.ConvertFromString("#ff00ff");
        public static Brush LightGreen = (Brush)brushConverter.ConvertFromString("#00ff00");
        public static Brush LightGray = (Brush)brushConverter.ConvertFromString("#c0c0c0");
        public static Brush BlueGreen = (Brush)brushConverter.ConvertFromString("#02e2f4");
        public static Brush FaintYellow = (Brush)brushConverter.ConvertFromString("#ffff9a");
        public static Brush DarkRed = (Brush)brushConverter.ConvertFromString("#ff3232");
        public static Brush DarkBlue = (Brush)brushConverter.ConvertFromString("#1643c2");
        public static Brush DrakGreen = (Brush)brushConverter.ConvertFromString("#add81e");
        public static Brush Green = (Brush)brushConverter.ConvertFromString("#889123");
        /// <summary>
        /// Used for positive values in DrawVerTicalLine and for the hollow outline of rising bars
        /// in DrawBarChart.
        /// </summary>
        public static Brush Red = (Brush)brushConverter.ConvertFromString("#E10000");
        public static Color solidLineColor = Color.FromArgb(255, 102, 102, 102);
        /// <summary>
        /// Ten brushes in fixed order. The list holds the brush objects the fields had when the
        /// class was initialised, so later reassigning a named field does not change this list. The
        /// list must also stay below those fields, or it would capture nulls.
        /// </summary>
        public static List<Brush> LineBrushes = new List<Brush> { LightWhite, LightYellow, LightPinkRed, LightGreen, LightGray, BlueGreen, FaintYellow, DarkRed, DarkBlue, DrakGreen };

        /// <summary>
        /// Both minute-trend colours are read when each minute-trend call creates its pen, so a
        /// reassignment takes effect on the next call.
        /// </summary>
        public static Brush MinuteTrendColor = Brushes.White;
        public static Brush MinuteAvgColor = (Brush)brushConverter.ConvertFromString("#ffff00");
        public const string CROSSLINE_KEY = "0CrossLine";
        public const string CROSSTEXT_KEY = "0CrossText";
        public const string CANDLELINE_KEY = "2CandleLine";
        public const string POLYLINE_KEY = "3PolyLine";
        public const string FOCUSELINE_KEY = "4FocuseLine";
        public const string TIMETEXT_KEY = "0TimeText";
        public const string AREACOUNTRECT_KEY = "4AreaCountRect";
        /// <summary>
        /// DrawingTrangle places the top of its value label 1.5 × TextOffsetY above the marker,
        /// which is 7.5 px with the default.
        /// </summary>
        public static double TextOffsetY = 5;
        /// <summary>
        /// Fraction of a slot's width left empty on each side of a candle body, tower block or
        /// volume bar. With 0.15 the shape spans 70% of perPointWidth: a width of 10 gives a body
        /// that starts 1.5 px into the slot and is 7 px wide.
        /// </summary>
        private static double scaleParm = 0.15;//柱状宽度

        /// <summary>
        /// 获得指标的默认折线图名称
        /// </summary>
        /// <param name="indName"></param>
        /// <returns></returns>
        public static string[] GetIndLineName(string indName)
        {
            try
            {
                // The string switch matches exactly and is case-sensitive. An unknown name, and
                // also null (which matches no case), yields a new empty array rather than null;
                // null comes back only through the catch path. Each call builds a fresh array, so
                // a caller may change it without affecting later calls.
                switch (indName)
                {
                    case "VOL":
                        return new string[] { "VOL", "MAVOL1", "MAVOL2", "MAVOL3" };
                    case "MACD":
                        return new string[] { "DIF", "DEA", "MACD" };
                    case "KDJ":
                        return new string[] { "K","D","J" };
                    case "KD":
                        return new string[] { "K", "D" };
                    case "RSI":
                        return new string[] { "RSI1", "RSI2", "RSI3" };
                    case "BIAS":
                        return new string[] { "BIAS1","BIAS2", "BIAS3" };
                    case "ARBR":
                        return new string[] { "AR", "BR" };
                    case "CCI":
                        return new string[] { "CCI" };
                    case "DMI":
                        return new string[] { "PDI", "MDI", "ADX","ADXR" };
                    case "CR":
                        return new string[] { "CR", "MA1", "MA2","MA3", "MA4" };
                    case "PSY":
                        return new string[] { "PSY", "PSYMA" };
                    case "DMA":
                        return new string[] { "DIF", "AMA" };
                    case "TRIX":
                        return new string[] { "TRIX", "MATRIX" };
                    case "BOLL":
                        return new string[] { "BOLL", "UPPER", "LOWER" };
                    default:
                        return new string[0];
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        /// <summary>
        /// 获得小数位数
        /// </summary>
        /// <param name="value">值</param>
        /// <returns></returns>
        public static int GetDeciamls(double value)
        {
            // Starts at 2 decimals and adds one for each multiplication by 10 needed to bring a
            // positive value up to at least 0.1. For example, 0.005 becomes 0.05 (3 decimals) and
            // then 0.5 (4 decimals), so the result is 4. Zero, negative values and values of 0.1
            // or more return 2.
            int deciamls = 2;
            try
            {
                while (value > 0 && value < 0.1)
                {
                    value = value * 10;
                    deciamls += 1;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return deciamls;
        }

        /// <summary>
        /// 画文本
        /// </summary>
        /// <param name="s">文本</param>
        /// <param name="foreground">颜色</param>
        /// <param name="fontSize">文字字体大小</param>
        /// <param name="fontWeight">字体形式</param>
        /// <returns>formattedText</returns>
        public static FormattedText DrawText(string s, Brush foreground, double fontSize, FontWeight fontWeight)
        {
            
            try
            {
                // FormattedText needs a non-null string, so null is drawn as empty text. A new
                // zh-CN culture and the default FontFamily are created on every call.
                if (s == null) s = string.Empty;
                return new FormattedText(s, new CultureInfo("zh-CN"),
                    FlowDirection.LeftToRight, new Typeface(new FontFamily(), FontStyles.Normal, fontWeight, FontStretches.Normal), fontSize, foreground);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return null;
        }

        /// <summary>
        /// 画蜡烛线
        /// </summary>
        /// <param name="candleLine"></param> 画线数据
        /// <param name="dc"></param>
        /// <param name="perPointWidth"></param>每个点的宽度
        /// <param name="perPriceHeight"></param>每个价格对应的Y轴长度
        /// <param name="maxPrice_TopDrawing"></param>要画图区域的最大价格
        /// <param name="lineType"></param>线的颜色类型
        /// <param name="xser0"></param>画布对应的第一个xserial
        /// <returns></returns>
        public static void DrawCandleLine(CandleLine candleLine, DrawingContext dc,
            double perPointWidth, double perPriceHeight, double maxPrice_TopDrawing, LineType lineType, int xser0)
        {
            try
            {
                // RedColor outlines rising candles and WhiteGreen outlines and fills falling or
                // flat ones. Each candle overwrites all four locals before they are used, so the
                // initial values of topColor and fillColor are never drawn.
                Brush topColor = Red;
                Brush fillColor = WhiteGreen;
                Brush bottomColor = WhiteGreen;
                Brush drawColor = RedColor;

                double topPrice = 0d;
                double bottonPrice = 0d;
                for (int i = 0; i < candleLine.Count; i++)
                {
                    //初始化价格
                    double startX = (candleLine[i].XSerial - xser0) * perPointWidth;
                    // A candle whose slot starts left of xser0 is skipped. Candles past the right
                    // edge of the canvas are not checked here and are still drawn.
                    if (startX < 0) continue;

                    //收盘价大于开盘价
                    if (candleLine[i].Open < candleLine[i].Close)
                    {
                        // Upper wick from the body top to High, body rectangle from topPrice down
                        // by |top − bottom|, lower wick from the body bottom to Low, with both
                        // wicks at x + width / 2. Example with maxPrice 20 and perPriceHeight 10:
                        // open 10, close 12, high 13, low 9 gives a body from y 80 to 100, an
                        // upper wick from 70 to 80 and a lower wick from 100 to 110. Because of
                        // Math.Abs, a price above maxPrice maps to the same y as a price equally
                        // far below it.
                        topPrice = candleLine[i].Close;
                        bottonPrice = candleLine[i].Open;
                        topColor = drawColor;
                        // An up candle is filled only for LineType.CandleLine_Soild. Otherwise fillColor is
                        // null and the body is hollow. Down candles are always filled.
                        fillColor = lineType == LineType.CandleLine_Soild ? drawColor : null;
                    }
                    //收盘价小于或等于开盘价
                    else
                    {
                        // When open equals close this branch is taken, so the body has zero height
                        // and shows as a horizontal line in the falling colour.
                        topPrice = candleLine[i].Open;
                        bottonPrice = candleLine[i].Close;
                        topColor = bottomColor;
                        fillColor = bottomColor;
                    }
                    //画首末尾线段
                    dc.DrawLine(new Pen(topColor, ThicknessDefault), new Point(startX + perPointWidth / 2, Math.Abs(topPrice - maxPrice_TopDrawing) * perPriceHeight), new Point(startX + perPointWidth / 2, Math.Abs(candleLine[i].High - maxPrice_TopDrawing) * perPriceHeight));
                    //画矩形
                    dc.DrawRectangle(fillColor, new Pen(topColor, ThicknessDefault), new Rect(new Point(startX + perPointWidth * scaleParm, Math.Abs(topPrice - maxPrice_TopDrawing) * perPriceHeight), new Size(perPointWidth * (1 - 2 * scaleParm), Math.Abs(topPrice - bottonPrice) * perPriceHeight)));
                    //画底部线段
                    dc.DrawLine(new Pen(topColor, ThicknessDefault), new Point(startX + perPointWidth / 2, Math.Abs(bottonPrice - maxPrice_TopDrawing) * perPriceHeight), new Point(startX + perPointWidth / 2, Math.Abs(candleLine[i].Low - maxPrice_TopDrawing) * perPriceHeight));

                }
            }
            catch (Exception ex)
            {
                // On an exception the candles drawn so far stay in the DrawingContext, and the
                // rest are dropped.
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 画美国线
        /// </summary>
        /// <param name="candleLine"></param>
        /// <param name="dc"></param>
        /// <param name="perPointWidth"></param>每个点的宽度
        /// <param name="perPriceHeight"></param>每个价格对应的Y轴长度
        /// <param name="maxPrice_TopDrawing"></param>要画图区域的最大价格
        /// <returns></returns>
        public static void DrawUSALine(CandleLine candleLine, DrawingContext dc, double perPointWidth,
            double perPriceHeight, double maxPrice_TopDrawing, int xser0)
        {
            try
            {
                // The initial Brushes.Red is replaced on every point. Here open equal to close
                // takes the rising colour, whereas DrawCandleLine gives that case the falling
                // colour.
                Brush lineColor = Brushes.Red;
                Brush startColor = WhiteGreen; //开始价格
                Brush endColor = RedColor;    //结束价格
                for (int i = 0; i < candleLine.Count; i++)
                {   //初始化价格
                    double startX = (candleLine[i].XSerial - xser0) * perPointWidth;
                    // As in DrawCandleLine, only slots starting left of xser0 are skipped.
                    if (startX < 0) continue;
                    //收盘价大于或等于开盘价
                    if (candleLine[i].Open <= candleLine[i].Close)
                        lineColor = endColor;
                    //收盘价小于开盘价
                    else
                        lineColor = startColor;
                    // All four y values use the same |price − max| × height mapping. The high–low
                    // line is vertical at the slot centre.
                    double topDrawHigh = Math.Abs(candleLine[i].High - maxPrice_TopDrawing) * perPriceHeight;
                    double bottonDrawLow = Math.Abs(candleLine[i].Low - maxPrice_TopDrawing) * perPriceHeight;
                    double openDrawPrice = Math.Abs(candleLine[i].Open - maxPrice_TopDrawing) * perPriceHeight;
                    double cloaseDrawPrice = Math.Abs(candleLine[i].Close - maxPrice_TopDrawing) * perPriceHeight;
                    //画首末尾线段
                    dc.DrawLine(new Pen(lineColor, ThicknessDefault), new Point(startX + perPointWidth / 2, topDrawHigh), new Point(startX + perPointWidth / 2, bottonDrawLow));
                    // The open tick runs left from the slot centre to the quarter point. For
                    // example, with startX 16 and width 8 it goes from x 18 to 20.
                    dc.DrawLine(new Pen(lineColor, ThicknessDefault), new Point(startX + perPointWidth / 4, openDrawPrice), new Point(startX + perPointWidth / 2, openDrawPrice));
                    // The close tick runs right from the centre to the three-quarter point. With
                    // the same numbers it goes from x 20 to 22.
                    dc.DrawLine(new Pen(lineColor, ThicknessDefault), new Point(startX + perPointWidth / 2, cloaseDrawPrice), new Point(startX + perPointWidth * 3 / 4, cloaseDrawPrice));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 画塔型图线
        /// </summary>
        /// <param name="candleLine"></param>
        /// <param name="dc"></param>
        /// <param name="perPointWidth"></param>
        /// <param name="perPriceHeight"></param>
        /// <param name="maxPrice_TopDrawing"></param>
        /// <param name="xser0"></param>
        public static void DrawTowerLine(CandleLine candleLine, DrawingContext dc, double perPointWidth,
            double perPriceHeight, double maxPrice_TopDrawing, int xser0)
        {
            try
            {

                // Each block spans from the previous point's close to this point's close, not from
                // this point's own Open. openDrawPrice carries the previous close y, and
                // lastCloaseDrawPrice carries where the previous block began. Only the first point
                // uses its own Open.
                Brush lastColor = Brushes.Red;
                Brush drawColor = Brushes.Red;

                bool isTwoColor = false;
                double lastCloaseDrawPrice = 0d;
                double scale = scaleParm;
                double openDrawPrice = 0;
                Brush startColor = WhiteGreen; //开始价格
                Brush endColor = RedColor;    //结束价格
                for (int i = 0; i < candleLine.Count; i++)
                {
                    //初始化价格
                    double startX = (candleLine[i].XSerial - xser0) * perPointWidth;
                    // Unlike the candle and tick-bar charts, there is no startX < 0 skip here, so
                    // points left of xser0 are drawn at negative x. They must still be processed,
                    // because each point feeds the next block's start.
                    double cloaseDrawPrice = Math.Abs(candleLine[i].Close - maxPrice_TopDrawing) * perPriceHeight;
                    if (i == 0)
                    {
                        openDrawPrice = Math.Abs(candleLine[i].Open - maxPrice_TopDrawing) * perPriceHeight;
                    }
                    //收盘价大于开盘价
                    if (candleLine[i].Open < candleLine[i].Close)
                    {
                        drawColor = endColor;
                        isTwoColor = false;
                        // A rising point that follows a falling block (its start y was above its
                        // end y) keeps the previous colour while its close stays below that
                        // block's starting level. If it climbs past that level, isTwoColor is set
                        // and the block is drawn in two parts.
                        if (i > 0 && lastCloaseDrawPrice < openDrawPrice)
                        {
                            if (lastCloaseDrawPrice < cloaseDrawPrice)
                            {
                                drawColor = lastColor;
                            }
                            else
                            {
                                isTwoColor = true;
                            }
                        }
                    }
                    //收盘价小于或等于开盘价
                    else
                    {
                        drawColor = startColor;
                        isTwoColor = false;
                        // The mirror case for a falling point after a rising block: it keeps the
                        // previous colour until it drops below the rising block's starting level,
                        // and then it becomes two-coloured.
                        if (i > 0 && lastCloaseDrawPrice > openDrawPrice)
                        {
                            if (lastCloaseDrawPrice > cloaseDrawPrice)
                            {
                                drawColor = lastColor;
                            }
                            else
                            {
                                isTwoColor = true;
                            }
                        }
                    }
                    //画首末尾线段
                    dc.DrawRectangle(drawColor, new Pen(drawColor, ThicknessDefault), new Rect(new Point(startX + perPointWidth * scale, cloaseDrawPrice), new Point(startX + perPointWidth * (1 - scale), openDrawPrice)));
                    // Repaints the part of the block between the previous block's start and this
                    // block's start in the previous colour. Example with maxPrice 20 and height
                    // 10: open 10, close 8 is drawn in WhiteGreen from y 100 to 120. The next
                    // point, open 8, close 11, is rising and its close y is 90, above the start of
                    // 100, so the block is red from 90 to 120 with 100–120 repainted WhiteGreen.
                    if (isTwoColor == true)
                    {
                        dc.DrawRectangle(lastColor, new Pen(lastColor, ThicknessDefault), new Rect(new Point(startX + perPointWidth * scale, lastCloaseDrawPrice), new Point(startX + perPointWidth * (1 - scale), openDrawPrice)));
                    }
                    // lastColor takes this block's main colour even after a two-colour block. The
                    // three assignments must happen in this order, because each one reads the
                    // value that the next one overwrites.
                    lastColor = drawColor;                  
                    lastCloaseDrawPrice = openDrawPrice;
                    openDrawPrice = cloaseDrawPrice;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }

        }

        /// <summary>
        /// 画折线图
        /// </summary>
        /// <param name="candleLine"></param>
        /// <param name="dc"></param>
        /// <param name="perPointWidth"></param>
        /// <param name="perPriceHeight"></param>
        /// <param name="maxPrice_TopDrawing"></param>
        /// <returns></returns>
        public static void DrawPolyLine(CandleLine candleLine, DrawingContext dc, double perPointWidth,
            double perPriceHeight, double maxPrice_TopDrawing, Brush lineColor, int xser0)
        {

            try
            {
                // With a positive perPointWidth, a point is skipped only when its XSerial is below
                // xser0. The next point drawn therefore takes the first branch, and this default
                // (0, 0) is never used as a segment start.
                Point lastPoint = new Point();
                for (int i = 0; i < candleLine.Count; i++)
                {
                    //初始化价格
                    double startX = (candleLine[i].XSerial - xser0) * perPointWidth + perPointWidth / 2;
                    if (startX < 0) continue;
                    // The first point drawn (the first one, or the first after those left of xser0)
                    // only sets the start, so n points give n - 1 segments and a single point draws
                    // nothing. X is the slot centre: (serial - xser0) × width + width / 2.
                    if (i == 0 || candleLine[i - 1].XSerial < xser0)
                    {
                        // The line follows each point's Price field, while the candle charts use
                        // Open, High, Low and Close.
                        lastPoint = new Point(startX, Math.Abs(candleLine[i].Price - maxPrice_TopDrawing) * perPriceHeight);
                    }
                    else
                    {
                        Point newPoint = new Point(startX, Math.Abs(candleLine[i].Price - maxPrice_TopDrawing) * perPriceHeight);
                        dc.DrawLine(new Pen(lineColor, ThicknessDefault), lastPoint, newPoint);
                        lastPoint = newPoint;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 画指标垂直折线图
        /// </summary>
        /// <param name="candleLine"></param>
        /// <param name="dc"></param>
        /// <param name="perPointWidth"></param>
        /// <param name="perPriceHeight"></param>
        /// <param name="maxPrice_IndDrawing"></param>
        /// <param name="zeroHeight"></param>
        /// <param name="xser0"></param>
        public static void DrawVerTicalLine(CandleLine candleLine, DrawingContext dc, double perPointWidth,
            double perPriceHeight, double maxPrice_IndDrawing, double zeroHeight, int xser0)
        {
            try
            {
                // The line runs from the value's y to zeroHeight, which the caller gives as the y
                // of zero. Example: max 2, height 50, Price 0.5 gives y 75, so with zeroHeight 100
                // the line covers 75–100. Price above 0 is drawn in Red, and zero or negative in
                // lightWhite.
                Brush drawColor = Brushes.Red;
                for (int i = 0; i < candleLine.Count; i++)
                {
                    //初始化价格
                    double startX = (candleLine[i].XSerial - xser0) * perPointWidth + perPointWidth / 2;
                    // Like DrawPolyLine, x is the slot centre, and only points whose centre falls
                    // left of x 0 are skipped.
                    if (startX < 0) continue;
                    if (candleLine[i].Price > 0) drawColor = Red;
                    else drawColor = lightWhite;
                    dc.DrawLine(new Pen(drawColor, ThicknessDefault), new Point(startX, Math.Abs(candleLine[i].Price - maxPrice_IndDrawing) * perPriceHeight), new Point(startX, zeroHeight));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// 画柱状图
        /// </summary>
        /// <param name="candleLine"></param>
        /// <param name="dc"></param>
        /// <param name="perPointWidth"></param>
        /// <param name="perPriceHeight"></param>
        /// <param name="maxPrice_IndDrawing"></param>
        /// <param name="zeroHeight"></param>
        public static void DrawBarChart(CandleLine candleLine, DrawingContext dc, double perPointWidth,
            double perPriceHeight, double maxPrice_IndDrawing, double zeroHeight)
        {
            try
            {
                Brush fillColor = Brushes.Red;
                Brush drawColor = Brushes.Red;
                // The origin is the first point's serial, so the first bar starts at x 0 and
                // nothing is skipped. An empty line throws on this index, and the exception is
                // caught and logged with nothing drawn.
                int xser0 = candleLine[0].XSerial;
                for (int i = 0; i < candleLine.Count; i++)
                {
                    //初始化价格
                    double startX = (candleLine[i].XSerial - xser0) * perPointWidth;
                    // The bar height follows Volume, mapped against maxPrice_IndDrawing with the
                    // same |value − max| × height rule.
                    double volumeY = Math.Abs(candleLine[i].Volume - maxPrice_IndDrawing) * perPriceHeight;
                    // Rising points (open below close) are hollow Red outlines. All other points
                    // are filled lightWhite.
                    if (candleLine[i].Open < candleLine[i].Close)
                    {
                        drawColor = Red;
                        fillColor = null;
                    }
                    else
                    {
                        drawColor = lightWhite;
                        fillColor = lightWhite;
                    }
                    //画矩形
                    dc.DrawRectangle(fillColor, new Pen(drawColor, ThicknessDefault), new Rect(new Point(startX + perPointWidth * scaleParm, volumeY), new Size(perPointWidth * (1 - 2 * scaleParm), Math.Abs(volumeY - zeroHeight))));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }

        }

        /// <summary>
        /// 绘制分时走势图
        /// </summary>
        /// <param name="candleLine"></param>
        /// <param name="dc"></param>
        /// <param name="perPointWidth"></param>
        /// <param name="perPriceHeight"></param>
        /// <param name="maxPrice_Drawing"></param>
        public static void DrawingMinuteTrend(CandleLine candleLine, DrawingContext dc, double perPointWidth,
            double perPriceHeight, double maxPrice_Drawing)
        {
            try
            {
                // The first point's serial is the origin. One pen is reused for all segments. An
                // empty line throws on this index and is caught and logged.
                int xser0 = candleLine[0].XSerial;
                Pen pen = new Pen(MinuteTrendColor, ThicknessDefault);
                Point lastPoint = new Point();
                for (int i = 0; i < candleLine.Count; i++)
                {
                    //初始化价格
                    double startX = (candleLine[i].XSerial - xser0) * perPointWidth + perPointWidth / 2;
                    // x can be negative here only if a later point has a smaller XSerial than the
                    // first. That point is skipped, and the next segment starts from the last
                    // point drawn.
                    if (startX < 0) continue;
                    if (i == 0)
                    {
                        // The first point only sets the start, so n points give n − 1 segments,
                        // joined through each Close.
                        lastPoint = new Point(startX, Math.Abs(candleLine[i].Close - maxPrice_Drawing) * perPriceHeight);
                    }
                    else
                    {
                        Point newPoint = new Point(startX, Math.Abs(candleLine[i].Close - maxPrice_Drawing) * perPriceHeight);
                        dc.DrawLine(pen, lastPoint, newPoint);
                        lastPoint = newPoint;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 绘制分时走势均线
        /// </summary>
        /// <param name="candleLine"></param>
        /// <param name="dc"></param>
        /// <param name="perPointWidth"></param>
        /// <param name="perPriceHeight"></param>
        /// <param name="maxPrice_Drawing"></param>
        public static void DrawingMinuteTrendAvg(CandleLine candleLine, DrawingContext dc, double perPointWidth,
            double perPriceHeight, double maxPrice_Drawing)
        {
            try
            {
                // Same layout as DrawingMinuteTrend but traced through Average, and with no skip
                // for negative x.
                int xser0 = candleLine[0].XSerial;
                Pen pen = new Pen(MinuteAvgColor, ThicknessDefault);
                Point lastPoint = new Point();
                for (int i = 0; i < candleLine.Count; i++)
                {
                    //初始化价格
                    double startX = (candleLine[i].XSerial - xser0) * perPointWidth + perPointWidth / 2;
                    if (i == 0)
                    {
                        lastPoint = new Point(startX, Math.Abs(candleLine[i].Average - maxPrice_Drawing) * perPriceHeight);
                    }
                    else
                    {
                        Point newPoint = new Point(startX, Math.Abs(candleLine[i].Average - maxPrice_Drawing) * perPriceHeight);
                        dc.DrawLine(pen, lastPoint, newPoint);
                        lastPoint = newPoint;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 画最高价及最低价的三角
        /// </summary>
        /// <param name="candleLine"></param>
        /// <param name="dc"></param>
        /// <param name="perPointWidth"></param>
        /// <param name="perPriceHeight"></param>
        /// <param name="maxPrice_IndDrawing"></param>
        /// <param name="xser0"></param>
        public static void DrawingMaxAndMinTrangle(CandleLine candleLine, DrawingContext dc,
            double perPointWidth, double perPriceHeight, double maxPrice_IndDrawing, int xser0)
        {
            try
            {
                // Max throws on an empty line, which is caught and logged, so no marker is drawn.
                // List.Find returns the first point holding the maximum, so when several points
                // tie, the earliest one is marked.
                double maxvalue = candleLine.Max(n => n.High);
                int derection = GetDerection(candleLine, maxvalue);
                CandlePoint point = candleLine.ToList().Find(n => n.High == maxvalue);
                // dis is the margin in px kept between the marker and either edge. defaultdis is
                // the triangle's half-size, which also scales the leader line.
                int dis = 100;
                int defaultdis = 5;
                // X is the slot centre from xser0, so a point before xser0 gets a negative x and
                // lies off the canvas's left edge.
                Point startpoint = new Point((point.XSerial - xser0) * perPointWidth + perPointWidth / 2, Math.Abs(point.High - maxPrice_IndDrawing) * perPriceHeight);

                // The right limit is the start of the last point's slot. The left check runs
                // second, so when a marker is within 100 px of both edges it points right. Example
                // with width 10, xser0 0 and last serial 30, giving a limit of 300: serial 25
                // gives x 255, and 355 > 300, so the direction becomes −1. Serial 5 gives x 55,
                // and 55 − 100 < 0, so it becomes +1.
                if (startpoint.X + dis > (Math.Abs(candleLine[candleLine.Count - 1].XSerial - xser0) * perPointWidth))
                {
                    derection = -1;
                }

                if (startpoint.X - dis < 0)
                {
                    derection = +1;
                }
                DrawingTrangle(startpoint, derection, defaultdis, dc, point.High);
                //获得最低价的位置
                double minvalue = candleLine.Min(n => n.Low);

                derection = GetDerection(candleLine, minvalue, false);

                CandlePoint point1 = candleLine.ToList().Find(n => n.Low == minvalue);

                Point startpoint1 = new Point((point1.XSerial - xser0) * perPointWidth + perPointWidth / 2, Math.Abs(point1.Low - maxPrice_IndDrawing) * perPriceHeight);


                if (startpoint1.X + dis > (Math.Abs(candleLine[candleLine.Count - 1].XSerial - xser0) * perPointWidth))
                {
                    derection = -1;
                }

                if (startpoint1.X - dis < 0)
                {
                    derection = +1;
                }

                DrawingTrangle(startpoint1, derection, defaultdis, dc, point1.Low);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 绘画三角形
        /// </summary>
        /// <param name="point"></param>
        /// <param name="derection"></param>
        /// <param name="defaultdis"></param>
        /// <param name="dc"></param>
        public static void DrawingTrangle(Point point, int derection, int defaultdis, DrawingContext dc, double value)
        {
            try
            {

                // The triangle has its tip on the value and its base defaultdis px to the side the
                // direction gives. With +1 the vertices are (x, y), (x + 5, y + 5) and (x + 5, y −
                // 5). A leader line then runs from x + 5 to x + 25, and the text follows. A
                // direction of 0, which GetDerection returns after an exception, collapses the
                // triangle and the line to the point.
                PathGeometry pathGeo = new PathGeometry();
                PathFigure figure = new PathFigure { IsClosed = true, IsFilled = true };
                figure.StartPoint = point;
                figure.Segments.Add(new LineSegment(new Point(point.X + derection * defaultdis, point.Y + derection * defaultdis), false));
                figure.Segments.Add(new LineSegment(new Point(point.X + derection * defaultdis, point.Y - derection * defaultdis), false));
                pathGeo.Figures.Add(figure);
                dc.DrawGeometry(Foreground, new Pen(Foreground, ThicknessDefault), pathGeo);
                dc.DrawLine(new Pen(Foreground, ThicknessDefault), new Point(point.X + derection * defaultdis, point.Y), new Point(point.X + 5 * derection * defaultdis, point.Y));
                string stringvalue;
                // Values above 50 show two decimals and others show five. For example, 123.456
                // becomes "123.46" and 3.2 becomes "3.20000".
                if (value > 50)
                {
                    stringvalue = value.ToString("#0.00");
                }
                else
                {
                    stringvalue = value.ToString("#0.00000");
                }
                // For a marker facing left, the text's width is estimated as Length ×
                // OneFontWidthDefault so the label ends near the leader line. "3.20000" is 7
                // chars, about 49 px, so the text starts at x − 25 − 49 = x − 74.
                if (derection == -1)
                {
                    dc.DrawText(DrawText(stringvalue, Foreground, FontSize, FontWeight_Normal), new Point(point.X + 5 * derection * defaultdis - stringvalue.Length * OneFontWidthDefault, point.Y - 1.5 * TextOffsetY));
                }
                else
                {
                    dc.DrawText(DrawText(stringvalue, Foreground, FontSize, FontWeight_Normal), new Point(point.X + 5 * derection * defaultdis, point.Y - 1.5 * TextOffsetY));
                }

            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// 获得有效数字
        /// </summary>
        /// <param name="value"></param>
        /// <param name="effectNums"></param>
        private static void GetEffectNumbers(string value, int effectNums)
        {
            try
            {
                if (value != null && value.Length >= effectNums)
                {
                    char[] arg = value.ToCharArray();
                    for (int i = 0; i < value.Length; i++)
                    {
                    }
                    bool startsWithZero = value.Substring(0) == "0";
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }


        /// <summary>
        /// 获取方向
        /// </summary>
        /// <param name="candleline"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static int GetDerection(CandleLine candleline, double value, bool isMax = true)
        {
            // The result tells which side to place the label on: +1 for right and −1 for left. It
            // stays 0 only if an exception is caught, for example when no point matches the value.
            int derection = 0;
            try
            {
                CandlePoint point;
                if (isMax)
                {
                    point = candleline.ToList().Find(n => n.High == value);
                }
                else
                {
                    point = candleline.ToList().Find(n => n.Low == value);
                }
                // Points are compared by XSerial. A point first in the list points right and one
                // last in the list points left, so the label lies over the data.
                if (point.XSerial == candleline[0].XSerial)
                {
                    return derection = 1;
                }
                if (point.XSerial == candleline[candleline.Count - 1].XSerial)
                {
                    return derection = -1;
                }
                // Neighbours are looked up by serial ± 1, not by list position. A missing left
                // neighbour gives −1 and a missing right neighbour gives +1.
                CandlePoint point1 = candleline.ToList().Find(n => n.XSerial == (point.XSerial - 1)); ;
                CandlePoint point2 = candleline.ToList().Find(n => n.XSerial == (point.XSerial + 1)); ;
                if (point1 == null)
                {
                    return -1;
                }
                if (point2 == null)
                {
                    return 1;
                }
                if (isMax)
                {
                    // The label goes toward the neighbour that differs less from the extreme
                    // value, and ties go right. For example, High 10 with a left neighbour of 7
                    // and a right neighbour of 9 gives 3 > 1, so the result is −1.
                    if ((Math.Abs(point.High - point1.High)) > (Math.Abs(point.High - point2.High)))
                    {
                        return derection = -1;
                    }
                    else
                    {
                        return derection = 1;
                    }
                }
                else
                {
                    if ((Math.Abs(point.Low - point1.Low)) > (Math.Abs(point.Low - point2.Low)))
                    {
                        return derection = -1;
                    }
                    else
                    {
                        return derection = 1;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return derection;
        }

        /// <summary>
        /// 获得时间序列
        /// </summary>
        /// <param name="XLength"></param>
        /// <param name="perpointWidth"></param>
        /// <returns></returns>
        public static int GetDateTimeXSerial(double XLength, double perpointWidth)
        {
            try
            {
                // The cast truncates toward zero: 95 / 10 gives serial 9, and −5 / 10 gives 0.
                // Division of doubles by zero raises no exception, so the catch is not reached
                // when perpointWidth is 0.
                return (int)(XLength / perpointWidth);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return 0;
        }

        /// <summary>
        /// 获得价格对应的Y
        /// </summary>
        /// <param name="YLength"></param>
        /// <param name="perpriceHeight"></param>
        /// <param name="maxDrawing_price"></param>
        /// <returns></returns>
        public static double GetPriveValue(double YLength, double perpriceHeight, double maxDrawing_price)
        {
            try
            {
                // This inverts y = (max − price) × height, which matches the drawing mapping for
                // prices at or below max. Example: max 20, height 10, y 70 gives 13.
                return maxDrawing_price - YLength / perpriceHeight;
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
            return 0;
        }

        /// <summary>
        /// 更新弹出的k线填充色
        /// </summary>
        /// <param name="point"></param>
        /// <param name="lastclsoe"></param>
        public static void UpdatePopKLineWind(CandlePoint point, double lastclsoe)
        {
        }
    }
}
