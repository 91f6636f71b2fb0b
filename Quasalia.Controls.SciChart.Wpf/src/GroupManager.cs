/*
 * Builds a point series over pointRange by converting the x values to doubles and slicing them and
 * the y values to that range; when the index serves as x, a null x array is passed instead.
 */
using System;
using System.Collections.Generic;

using Quasalia.Controls.SciChart.Common.Extensions;
using Quasalia.Controls.SciChart.Extensions;
using Quasalia.Controls.SciChart.Model.DataSeries;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class GroupManager<T> : Point2DSeriesBase where T : IComparable
    {
        internal GroupManager(IndexRange pointRange, IList<T> xValues, IList<double> yValues, bool flag, bool useIndexAsX)
        {
            SymbolLoader<double> xArray = null;
            if (!useIndexAsX)
            {
                var xDoubles = LineSite.CopyBuilder(xValues);
                xArray = xDoubles.ViewReference(pointRange, true);
            }

            GenerateAssembly(xArray, yValues.ViewReference(pointRange, true), pointRange.Min);
        }
    }
}
