/*
 * Builds an unthinned point series for long y values over an index range. On a value axis, x is
 * converted to doubles and wrapped. y is copied into a new double array, and both go to
 * GenerateAssembly together with the range start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using Quasalia.Controls.SciChart.Model.DataSeries;
using Quasalia.Controls.SciChart.Common.Extensions;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class TemplateResolver<TX> : Point2DSeriesBase where TX : IComparable
    {
        internal TemplateResolver(IndexRange indexRange, IList<TX> xList, IList<long> yList, bool dataIsFifo, bool isCategoryAxis)
        {
            SymbolLoader<double> symbolLoader = null;
            if (isCategoryAxis == false)
            {
                var key = LineSite.CopyBuilder<TX>(xList);
                symbolLoader = EnumerableExtensions.ViewReference<double>(key, indexRange, true);
            }
            int min = indexRange.Min;
            int num = indexRange.Max - min + 1;
            // The count is clamped to the values that exist from Min onward: Min 3, Max 9 and
            // Count 6 give 3, and a Min past Count gives 0.
            num = Math.Max(0, Math.Min(yList.Count - min, num));
            double[] array = new double[num];
            var symbolLoader2 = EnumerableExtensions.ViewReference<long>(yList, indexRange, false);
            // Both branches fill the same slots, reading the loader from 0 and the list from Min.
            // The implicit long-to-double conversion rounds magnitudes above 2^53 to the nearest
            // double.
            if (symbolLoader2 != null)
            {
                for (int i = 0; i < num; i++)
                {
                    var key = symbolLoader2[i];
                    array[i] = key;
                }
            }
            else
            {
                for (int j = 0; j < num; j++)
                {
                    var key = yList[j + min];
                    array[j] = key;
                }
            }
            this.GenerateAssembly(symbolLoader, new SymbolLoader<double>(array), indexRange.Min);
        }
    }
}
