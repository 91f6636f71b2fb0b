/*
 * Builds an unthinned point series for integer y values over an index range. On a value axis, x is
 * converted to doubles and wrapped. y is copied into a new double array, and both go to
 * GenerateAssembly together with the range start.
 */
using Quasalia.Controls.SciChart.Model.DataSeries;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Quasalia.Controls.SciChart.Common.Extensions;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class MemoryLayout<TX> : Point2DSeriesBase where TX : IComparable
    {
        internal MemoryLayout(IndexRange indexRange, IList<TX> xList, IList<int> yList, bool dataIsFifo, bool isCategoryAxis)
        {
            SymbolLoader<double> symbolLoader = null;
            IList<double> key;
            if (isCategoryAxis == false)
            {
                key = LineSite.CopyBuilder<TX>(xList);
                symbolLoader = EnumerableExtensions.ViewReference<double>(key, indexRange, true);
            }
            int min = indexRange.Min;
            int num = indexRange.Max - min + 1;
            // The count is clamped to the y values present from Min: Min 8, Max 20 and Count 15
            // give 7 rather than 13, and a Min past Count gives 0.
            num = Math.Max(0, Math.Min(yList.Count - min, num));
            double[] array = new double[num];
            SymbolLoader<int> symbolLoader2 = EnumerableExtensions.ViewReference<int>(yList, indexRange, false);
            // Every int converts to double exactly. Both branches fill the same slots, reading the
            // loader from 0 and the list from Min.
            if (symbolLoader2 != null)
            {
                for (int i = 0; i < num; i++)
                {
                    int key2 = symbolLoader2[i];
                    array[i] = key2;
                }
            }
            else
            {
                for (int j = 0; j < num; j++)
                {
                    int key2 = yList[j + min];
                    array[j] = key2;
                }
            }
            this.GenerateAssembly(symbolLoader, new SymbolLoader<double>(array), indexRange.Min);
        }
    }
}
