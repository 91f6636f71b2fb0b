/*
 * Double-valued form of the stacked series for groups held as untyped IDataSeries lists. It stores
 * those lists itself and returns them through the overridden group accessors, and it converts
 * reference X values to doubles for hit tests. The per-index maximum is replaced with plain double
 * addition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quasalia.Controls.SciChart.Model.DataSeries;
using Quasalia.Controls.SciChart.Numerics.CoordinateCalculators;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class ProcessInvoker : EditorLoader<double, double>
    {
        private readonly IDataSeries underlying;
        private readonly List<IDataSeries> previous;

        public ProcessInvoker(List<IDataSeries> previousSeries, IDataSeries underlyingSeries)
            : base(previousSeries.FirstOrDefault() ?? underlyingSeries)
        {
            previous = previousSeries;
            underlying = underlyingSeries;
        }

        protected override IList<IDataSeries> PreviousDataSeriesInSameGroup
        {
            get { return previous; }
        }

        protected override IDataSeries UnderlyingDataSeries
        {
            get { return underlying; }
        }

        public override IList<double> OpenResource
        {
            get
            {
                // Builds a new array on every read by converting each reference X value with
                // BuilderSettings.ToDouble, whatever the X type.
                return ((IDataSeries)this).XValues.Cast<IComparable>().Select(ToDouble).ToArray();
            }
        }

        public override double PublishPciture(int index, double currentMax)
        {
            double value = 0.0;
            foreach (var series in previous)
            {
                value += BuilderSettings.ToDouble((IComparable)series.YValues[index]);
            }

            value += BuilderSettings.ToDouble((IComparable)underlying.YValues[index]);

            // A NaN in any member makes the sum NaN, so that index leaves currentMax unchanged.
            // Example: previous 2 and 3 with underlying 4 against currentMax 7 gives 9.
            return !double.IsNaN(value) ? Math.Max(currentMax, value) : currentMax;
        }

        private static double ToDouble(IComparable value)
        {
            return BuilderSettings.ToDouble(value);
        }
    }
}
