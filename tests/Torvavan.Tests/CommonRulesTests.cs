/*
 * Checks BasicFunction's smoothing and window helpers, ConfigHelper's reading of delimited
 * appSettings values, the Unix-time extension methods and TabelConver's code-to-text mappings.
 * Each check asserts outputs on small inputs that can be worked by hand. The ConfigHelper cases
 * read the test project's App.config, so they depend on its optionType entry.
 */
using System;
using System.Linq;
using Torvavan.Common;
using Xunit;

namespace Torvavan.Tests
{
    public class CommonRulesTests
    {
        [Fact]
        public void EmaAndSmaSmoothFromTheFirstValue()
        {
            // EMA(3) starts at the first value and closes half the gap each step: 10, then 10 +
            // (20 - 10) / 2 = 15. SMA(3) closes a third: 9, then 9 + (12 - 9) / 3 = 10.
            Assert.Equal(new[] { 10d, 15d }, BasicFunction.EMA(3, new[] { 10d, 20d }));
            Assert.Equal(new[] { 9d, 10d }, BasicFunction.SMA(3, new[] { 9d, 12d }));
            // An empty series gives an empty result, not an exception.
            Assert.Empty(BasicFunction.EMA(3, new double[0]));
        }

        [Fact]
        public void WindowFunctionsGiveOneValuePerFullWindow()
        {
            var data = new[] { 3d, 1d, 4d, 1d, 5d };
            // Three windows of three fit in five values: [3,1,4], [1,4,1], [4,1,5], so the sums
            // are 8, 6 and 10.
            Assert.Equal(new[] { 1d, 1d, 1d }, BasicFunction.MIN(3, data, 0, 5));
            Assert.Equal(new[] { 4d, 4d, 5d }, BasicFunction.MAX(3, data, 0, 5));
            Assert.Equal(new[] { 8d, 6d, 10d }, BasicFunction.SUM(3, data, 0, 5));
            // A window longer than the range yields no values at all.
            Assert.Empty(BasicFunction.MAX(6, data, 0, 5));
            Assert.Equal(new[] { 0d, 0d }, BasicFunction.STD(3, new[] { 1.3, 1.3, 1.3, 1.3 }, 0, 4));
        }

        [Fact]
        public void ConfigHelperSplitsPairsAndFindsKeysByValue()
        {
            // The optionType setting is split on ';' into pairs, then each pair on ':' into a
            // key-to-value dictionary.
            var dic = ConfigHelper.GetValues(ConfigHelper.GetAppsettingValue("optionType", ';'), ':');
            Assert.Equal("180S", dic["3"]);
            Assert.True(ConfigHelper.GetKeysByValues("optionType", ';', ':', "4H", out var keys));
            Assert.Equal(new[] { "240" }, keys.ToArray());
            Assert.Null(ConfigHelper.GetAppsettingValue("NoSuchKey", ';'));
            Assert.False(ConfigHelper.TryGetAppsettingValue("NoSuchKey", out _));
            // A duplicated key makes GetValues return null rather than pick one of the values.
            Assert.Null(ConfigHelper.GetValues(new[] { "a:1", "a:2" }, ':'));
            // Only the first separator splits a pair, so the value keeps its later '-' characters.
            Assert.Equal("http://my-host/sign-up", ConfigHelper.GetValues(new[] { "RG-http://my-host/sign-up" }, '-')["RG"]);
        }

        [Fact]
        public void UnixTimeConversionRoundTrips()
        {
            var time = new DateTime(2026, 3, 4, 5, 6, 7);
            // The time has whole seconds only, so the round trip through int seconds, and through
            // the uint overload, can be exact.
            int seconds = time.ConvertToUnixTime();
            Assert.Equal(time, seconds.ConvertIntDateTime());
            Assert.Equal(time, ((uint)seconds).ConvertIntDateTime());
        }

        [Fact]
        public void TableConversionsNameDirectionAndStatus()
        {
            Assert.Equal("call", TabelConver.ConvertPosition(1));
            Assert.Equal("put", TabelConver.ConvertPosition(-1));
            Assert.Null(TabelConver.ConvertPosition(0));
            Assert.Equal("won", TabelConver.ConvertOrderStatus(1));
            Assert.Equal("tie", TabelConver.ConvertOrderStatus(0));
            Assert.Equal("lost", TabelConver.ConvertOrderStatus(-1));
            Assert.Equal("open", TabelConver.ConvertOrderStatus(2));
        }
    }
}
