/*
 * Builds an unresampled point series for any comparable x and y types. It converts both columns to
 * double lists, takes views over pointRange, and hands them to the base series along with the
 * start of the range. On a category axis the x view is left null.
 */
using System;
using System.Collections.Generic;
using Quasalia.Controls.SciChart.Common.Extensions;
using Quasalia.Controls.SciChart.Model.DataSeries;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class ToolboxResolver<TX, TY> : Point2DSeriesBase where TX : IComparable where TY : IComparable
    {
        private static readonly ComponentEventArgs<TX> xConverter = MethodList.CopyBuilder<TX>();
        private static readonly ComponentEventArgs<TY> yConverter = MethodList.CopyBuilder<TY>();

        internal ToolboxResolver(IndexRange pointRange, IList<TX> xValues, IList<TY> yValues, bool isFifo,
            bool isCategoryAxis)
        {
            SymbolLoader<double> xSite = null;
            IList<double> xDoubles;
            if (!isCategoryAxis)
            {
                xDoubles = LineSite.CopyBuilder<TX>(xValues);
                xSite = xDoubles.CopyBuilder<double>(pointRange, true);
            }
            // y is converted and narrowed whatever the axis kind.
            IList<double> yDoubles = LineSite.CopyBuilder<TY>(yValues);
            SymbolLoader<double> ySite = yDoubles.CopyBuilder<double>(pointRange, true);
            ResolveImage(xSite, ySite, pointRange.Min);
        }
    }
}
