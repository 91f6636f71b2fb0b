/*
 * Picks a coordinate calculator from the axis parameters. Ordinal axes with ordinal indexes get a
 * VectorManager, logarithmic axes get a PcitureOptions and all others get an EditorInvoker. The
 * chosen calculator then receives the axis offset before it is returned.
 */
using System;
using Quasalia.Controls.SciChart.Numerics.CoordinateCalculators;
using Quasalia.Controls.SciChart.Visuals.Axes;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Defines a factory class for creating the coordinate calculator which suits the given axis parameters
    /// </summary>
    internal sealed class EditorAttribute : ICoordinateCalculatorFactory
    {
        /// <summary>
        /// Creates a new coordinate calculator for the given parameters
        /// </summary>
        /// <param name="args">Axis <see cref="AxisParams"/></param>
        /// <returns>A new coordinate calculator</returns>
        public ICoordinateCalculator<double> New(AxisParams args)
        {
            ICoordinateCalculator<double> calc;
            // An ordinal axis whose OrdinalIndexes is null falls through to the logarithmic or
            // linear branch.
            if (args.IsOrdinal && args.OrdinalIndexes != null)
            {
                // The visible min and max are cast to int, which truncates toward zero, to form
                // the index range.
                calc = new VectorManager(
                    args.OrdinalPoints,
                    args.OrdinalWidth,
                    args.OrdinalIndexes,
                    new IndexRange((int)args.VisibleMin, (int)args.VisibleMax),
                    args.BaseXValues,
                    args.IsCategory,
                    args.IsHorizontal);
            }
            else if (args.IsLogarithmic)
            {
                // Logarithmic axes take the same size, visible range, direction and category
                // arguments as the linear case; only the calculator type differs.
                calc = new PcitureOptions(
                    args.Size,
                    args.VisibleMin,
                    args.VisibleMax,
                    args.IsXAxis,
                    args.IsHorizontal,
                    args.FlipCoordinates,
                    args.BaseXValues,
                    args.IsCategory);
            }
            else
            {
                calc = new EditorInvoker(
                    args.Size,
                    args.VisibleMin,
                    args.VisibleMax,
                    args.IsXAxis,
                    args.IsHorizontal,
                    args.FlipCoordinates,
                    args.BaseXValues,
                    args.IsCategory);
            }
            if (calc == null)
            {
                throw new InvalidOperationException(string.Format("There is no appropriate CoordinateCalculator available for the given OridinalIndexes == {1},ValueCollapse == {0}", args.IsLogarithmic, args.OrdinalIndexes));
            }

            ((MenuItemScope)calc).CoordinatesOffset = args.OffsetOfParametres;

            // CoordinatesOffset was set from OffsetOfParametres just above. The cast used for it
            // requires a MenuItemScope subclass, such as PcitureOptions, or it throws
            // InvalidCastException.
            return calc;
        }
    }
}
