/*
 * Builds an unresampled point series from float y values by copying the range into a new double
 * array. Unless the axis is categorical, x is converted to double and narrowed to the range; on a
 * category axis x stays null. The copy length is clipped to the y data available: a range of 90 to
 * 109 over 100 y values copies 10 points, and a start past the end copies none.
 */
using System;
using System.Collections.Generic;
using Quasalia.Controls.SciChart.Common.Extensions;
using Quasalia.Controls.SciChart.Model.DataSeries;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class LineTree<TX> : Point2DSeriesBase where TX : IComparable
    {
        internal LineTree(IndexRange pointRange, IList<TX> xValues, IList<float> yValues, bool isFifo, bool isCategoryAxis)
        {
            SymbolLoader<double> xSite = null;
            IList<double> xDoubles;
            if (!isCategoryAxis)
            {
                xDoubles = LineSite.CopyBuilder<TX>(xValues);
                xSite = xDoubles.CopyBuilder<double>(pointRange, true);
            }
            int startIndex = pointRange.Min;
            int count = pointRange.Max - startIndex + 1;
            count = Math.Max(0, Math.Min((yValues.Count - startIndex), count));
            double[] yDoubles = new double[count];
            SymbolLoader<float> ySite = yValues.CopyBuilder<float>(pointRange, false);
            // The unwrapped range view is read from position 0, while the list fallback adds
            // startIndex to reach the same points.
            if (ySite != null)
            {
                for (int i = 0; i < count; i++)
                    yDoubles[i] = ySite[i];
            }
            else
            {
                for (int i = 0; i < count; i++)
                    yDoubles[i] = yValues[i + startIndex];
            }

            ResolveImage(xSite, new SymbolLoader<double>(yDoubles), pointRange.Min);
        }
    }
}
