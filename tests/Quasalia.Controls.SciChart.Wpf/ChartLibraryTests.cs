using System;
using System.Globalization;
using System.Threading;
using Quasalia.Controls.SciChart.Wpf;
using Xunit;

namespace Tests.ChartLibrary
{
    /// <summary>
    /// The chart library's Int64 tick calculation, XAML value converter and TimeSpan arithmetic,
    /// which run without WPF.
    /// </summary>
    public class ChartLibraryTests
    {
        [Fact]
        public void SmallSpanGetsAStepOfOne()
        {
            // Span 3 with base 10: the nice span 5 split into 9 parts used to give a step of 0.
            var options = new DeploymentOptions(0, 3, 1);

            Assert.Equal(Tuple.Create(1L, 1L), options.AxisDelta);
            Assert.Equal(Tuple.Create(0L, 3L), options.NiceRange);
        }

        [Fact]
        public void NiceRangeContainsTheData()
        {
            // Step 20: the ends are widened outward, not truncated to -80 and 80.
            var options = new DeploymentOptions(-95, 95, 1);

            Assert.Equal(Tuple.Create(-100L, 100L), options.NiceRange);
        }

        [Fact]
        public void XamlNumberIsReadInTheCultureItCarries()
        {
            // XAML hands "3.14" over with the invariant culture; a comma-decimal machine read it as 314.
            var saved = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal(3.14, new StringToComparableConverter().ConvertFrom(null, CultureInfo.InvariantCulture, "3.14"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
            }
        }

        [Fact]
        public void TimeSpanArithmeticKeepsTheIntegerContract()
        {
            // A span taken in reverse order has the same size; Increment and Decrement move the counter.
            var spans = new TimeSpanMath();
            var counter = TimeSpan.FromTicks(5);
            Assert.Equal(TimeSpan.FromSeconds(2), spans.OpenComponent(TimeSpan.FromSeconds(1) - TimeSpan.FromSeconds(3)));
            spans.ExitReference(ref counter);
            Assert.Equal(6, counter.Ticks);
            spans.CopyPane(ref counter);
            Assert.Equal(5, counter.Ticks);

            var generic = new SolutionConverter();
            Assert.Equal(TimeSpan.FromSeconds(2), generic.CheckGroup(TimeSpan.FromSeconds(-2)));
            generic.DisposeMethod(ref counter);
            generic.DisposeMethod(ref counter);
            generic.DisposeCondition(ref counter);
            Assert.Equal(6, counter.Ticks);
        }
    }
}
