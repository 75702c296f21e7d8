/*
 * Runs each IIndicator's Compute over one fixed six-candle IndicatorDatas and compares chosen
 * points with hand-worked values. Compute returns one array per output line, each as long as the
 * input, with NaN where a window has not filled yet. Run also checks each indicator's ID. The last
 * two cases cover a default window too long for the data and IndicatorHelper.ComputeInd given a
 * name it yields no lines for.
 */
using System.Linq;
using Torvavan.Common;
using Torvavan.Common.Indicators;
using Torvavan.Models;
using Xunit;

namespace Torvavan.Tests
{
    public class IndicatorTests
    {
        // Six candles; every value below is worked out by hand from these, with short windows.
        static readonly IndicatorDatas Data = new IndicatorDatas
        {
            Open = new[] { 10d, 11, 12, 13, 11, 9 },
            High = new[] { 12d, 13, 14, 13, 12, 11 },
            Low = new[] { 9d, 10, 11, 10, 8, 8 },
            Close = new[] { 11d, 12, 13, 11, 9, 10 },
            Volume = new[] { 100d, 200, 300, 400, 500, 600 }
        };

        static double[][] Run(IIndicator ind, string id, params double[] args)
        {
            Assert.Equal(id, ind.ID);
            return ind.Compute(Data, args);
        }

        [Fact]
        public void MacdIsDifDeaAndTwiceTheirGap()
        {
            // EMA(1) is the close itself, EMA(3) halves toward each close: 11, 11.5, 12.25, 11.625.
            var r = Run(new MACDIndicator(), "MACD", 1, 3, 3);
            // With periods 1, 3 and 3, DIF at index 1 is 12 - 11.5 = 0.5. DIF runs 0, 0.5, 0.75,
            // -0.625, and its EMA(3), DEA, runs 0, 0.25, 0.5, -0.0625.
            Assert.Equal(0.5, r[0][1]);
            Assert.Equal(0.5, r[1][2]);
            // The bar is twice DIF less DEA: 2 × (-0.625 + 0.0625) = -1.125.
            Assert.Equal(-1.125, r[2][3]);
        }

        [Fact]
        public void ArbrSumsOverTheWindowAndBrStartsOneCandleLater()
        {
            var r = Run(new ARBRIndicator(), "ARBR", 2);
            Assert.True(double.IsNaN(r[0][0]));
            // AR sums High - Open over Open - Low. At index 1 that is (2 + 2) / (1 + 1) × 100 =
            // 200, and at index 5 it is (1 + 2) / (3 + 1) × 100 = 75.
            Assert.Equal(200, r[0][1]);
            Assert.Equal(75, r[0][5]);
            Assert.True(double.IsNaN(r[1][1]));
            // BR uses the previous close, so its first full window ends at index 2: ((13 - 11) +
            // (14 - 12)) / ((11 - 10) + (12 - 11)) × 100 = 200.
            Assert.Equal(200, r[1][2]);
        }

        [Fact]
        public void BiasIsTheCloseAgainstItsAverage()
        {
            var r = Run(new BIASIndicator(), "BIAS", 3);
            // At index 2 the average close is 12, so (13 - 12) / 12 × 100; at index 5 the close 10
            // equals the average of 11, 9 and 10.
            Assert.Equal(100d / 12, r[0][2], 10);
            Assert.Equal(0, r[0][5], 10);
        }

        [Fact]
        public void BollBandsAreTwoSampleDeviationsAroundTheAverage()
        {
            var r = Run(new BOLLIndicator(), "BOLL", 3, 2);
            // Closes 11, 12, 13 have mean 12 and sample deviation 1, so the lines in order are
            // middle 12, upper 14 and lower 10.
            Assert.Equal(new[] { 12d, 14, 10 }, r.Select(n => n[2]));
            Assert.Equal(new[] { 10d, 12, 8 }, r.Select(n => n[5]));
        }

        [Fact]
        public void CciDividesByTheMeanDeviation()
        {
            var r = Run(new CCIIndicator(), "CCI", 3);
            Assert.True(double.IsNaN(r[0][1]));
            // Typical prices are 32/3, 35/3 and 38/3, with mean 35/3 and mean deviation 2/3. So
            // CCI = 1 / (0.015 × 2/3) = 100.
            Assert.Equal(100, r[0][2], 8);
        }

        [Fact]
        public void CrComparesWithThePreviousMiddleAndShiftsItsAverages()
        {
            // MA(CR,2) shifted back 2/2.5+1 = 1 candle.
            var r = Run(new CRIndicator(), "CR", 2, 2);
            // Middles (High + Low) / 2 run 10.5, 11.5, 12.5, 11.5, 10. At index 2, CR = (2.5 +
            // 2.5) / (0.5 + 0.5) × 100 = 500, and at index 3 it is 3 / 3 × 100 = 100.
            Assert.Equal(500, r[0][2]);
            Assert.Equal(100, r[0][3]);
            Assert.True(double.IsNaN(r[1][3]));
            // (500 + 100) / 2 is the average ending at index 3, drawn one candle later at index 4.
            Assert.Equal(300, r[1][4]);
        }

        [Fact]
        public void DmaIsTheGapOfTwoAveragesAndItsAverage()
        {
            var r = Run(new DMAIndicator(), "DMA", 1, 2, 2);
            // DIF = MA1 - MA2 of close: 11 - (13 + 11) / 2 = -1. Its MA(2) at index 3 is (0.5 - 1)
            // / 2 = -0.25.
            Assert.Equal(-1, r[0][3]);
            Assert.True(double.IsNaN(r[1][1]));
            Assert.Equal(-0.25, r[1][3]);
        }

        [Fact]
        public void DmiGivesDirectionalLinesAdxAndAdxr()
        {
            // True ranges 3, 3, 3, 4, 3; up moves 1, 1, 0, 0, 0; down moves 0, 0, 1, 2, 0.
            var r = Run(new DMIIndicator(), "DMI", 2, 2);
            // +DI at index 2 is (1 + 1) / (3 + 3) × 100, and -DI at index 3 is (0 + 1) / 6 × 100.
            Assert.Equal(100d / 3, r[0][2], 10);
            Assert.Equal(50d / 3, r[1][3], 10);
            // DX is 100 at index 2 and 0 at index 3 (equal lines), so ADX = 50. ADXR at index 5
            // averages ADX 100 there with ADX 50 two candles back.
            Assert.Equal(50, r[2][3], 10);
            Assert.True(double.IsNaN(r[3][4]));
            Assert.Equal(75, r[3][5], 10);
        }

        [Fact]
        public void KdSmoothsTheRawStochastic()
        {
            // RSV 80 then 25; K and D are seeded with 80.
            var r = Run(new KDIndicator(), "KD", 3, 3, 3);
            // KD yields only the K and D lines.
            Assert.Equal(2, r.Length);
            // RSV at index 2 is (13 - 9) / (14 - 9) × 100 = 80. K3 = (2 × 80 + 25) / 3, and D3 =
            // (2 × 80 + 185/3) / 3.
            Assert.Equal(80, r[0][2], 10);
            Assert.Equal(185d / 3, r[0][3], 10);
            Assert.Equal(665d / 9, r[1][3], 10);
        }

        [Fact]
        public void KdjAddsJAsThreeKLessTwoD()
        {
            var r = Run(new KDJIndicator(), "KDJ", 3, 3, 3);
            // J = 3 × 185/3 - 2 × 665/9 = 335/9.
            Assert.Equal(335d / 9, r[2][3], 10);
            Assert.True(double.IsNaN(r[2][1]));
        }

        [Fact]
        public void MaGivesOneAverageLinePerPeriod()
        {
            var r = Run(new MAIndicator(), "MA", 3, 6);
            Assert.Equal(2, r.Length);
            Assert.Equal(new[] { double.NaN, double.NaN, 12, 12, 11, 10 }, r[0]);
            // The six-period line ends at the mean of all six closes, 66 / 6 = 11.
            Assert.Equal(11, r[1][5]);
        }

        [Fact]
        public void PsyCountsRisingClosesAndAveragesThem()
        {
            var r = Run(new PSYIndicator(), "PSY", 2, 2);
            Assert.True(double.IsNaN(r[0][1]));
            // Closes rise into indexes 1 and 2, giving 100%. At index 3 only one of two rises,
            // giving 50, and the MA(2) is 75.
            Assert.Equal(100, r[0][2]);
            Assert.Equal(75, r[1][3]);
        }

        [Fact]
        public void TrixIsTheChangeOfTheTripleEma()
        {
            // EMA(1) is the close itself, so TRIX is the close's change in percent.
            var r = Run(new TRIXIndicator(), "TRIX", 1, 2);
            Assert.True(double.IsNaN(r[0][0]));
            // (12 - 11) / 11 × 100 is the change into index 1; the second line averages it with
            // the next change.
            Assert.Equal(100d / 11, r[0][1], 10);
            Assert.Equal((100d / 11 + 100d / 12) / 2, r[1][2], 10);
        }

        [Fact]
        public void VolIsTheVolumeAndItsAverages()
        {
            var r = Run(new VOLIndicator(), "VOL", 2);
            Assert.Equal(Data.Volume, r[0]);
            Assert.True(double.IsNaN(r[1][0]));
            // (500 + 600) / 2 = 550.
            Assert.Equal(550, r[1][5]);
        }

        [Fact]
        public void TooShortASeriesGivesOnlyNaN()
        {
            // BOLL's default window of 20 never fills on six candles.
            var r = new BOLLIndicator().Compute(Data, null);
            Assert.Equal(3, r.Length);
            Assert.All(r, n => Assert.True(n.Length == 6 && n.All(double.IsNaN)));
        }

        [Fact]
        public void ComputeIndGivesNoLinesForAnUnknownName()
        {
            var source = new CandleLine();
            source.Add(new CandlePoint { Close = 1, XSerial = 0 });
            // A single-point line is enough; the name is what makes ComputeInd return no lines.
            Assert.Empty(IndicatorHelper.ComputeInd(new IndicatorModel("RSI"), source, false));
        }
    }
}
