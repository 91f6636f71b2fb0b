/*
 * Builds an unthinned point series over a range of float y values. On a value axis, x is converted
 * to doubles and wrapped for the range; on a category axis no x loader is passed. y is copied into
 * a new double array, and both go to GenerateAssembly together with the range start.
 */
using Quasalia.Controls.SciChart.Model.DataSeries;
using System;
using System.Collections.Generic;
using System.Windows;
using Quasalia.Controls.SciChart.Common.Extensions;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class DeploymentDesigner<TX> : Point2DSeriesBase where TX : IComparable
    {
        internal DeploymentDesigner(IndexRange indexRange, IList<TX> xList, IList<float> yList, bool dataIsFifo, bool isCategoryAxis)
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
            // The count is clamped to the y values that exist past Min: Min 5, Max 14 and Count 12
            // give 7, and a Min beyond Count gives 0.
            num = Math.Max(0, Math.Min(yList.Count - min, num));
            double[] array = new double[num];
            SymbolLoader<float> symbolLoader2 = EnumerableExtensions.ViewReference<float>(yList, indexRange, false);
            // Both branches fill the same slots, reading the loader from index 0 and the list from
            // Min onward.
            if (symbolLoader2 != null)
            {
                for (int i = 0; i < num; i++)
                {
                    array[i] = symbolLoader2[i];
                }
            }
            else
            {
                for (int j = 0; j < num; j++)
                {
                    array[j] = yList[j + min];
                }
            }
            this.GenerateAssembly(symbolLoader, new SymbolLoader<double>(array), indexRange.Min);
        }
    }
}
