/*
 * Builds an unthinned point series when both x and y are generic comparable types. Each column is
 * converted to a list of doubles and wrapped for the index range, except x on a category axis,
 * which stays null. Both then go to GenerateAssembly together with the range start.
 */
using Quasalia.Controls.SciChart.Model.DataSeries;

using System;
using System.Collections.Generic;
using System.Windows;
using Quasalia.Controls.SciChart.Common.Extensions;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class ContextManager<TX, TY> : Point2DSeriesBase where TX : IComparable where TY : IComparable
    {
        internal ContextManager(IndexRange indexRange, IList<TX> xList, IList<TY> yList, bool dataIsFifo, bool isCategoryAxis)
        {
            SymbolLoader<double> symbolLoader = null;
            IList<double> key;
            if (isCategoryAxis == false)
            {
                key = LineSite.CopyBuilder<TX>(xList);
                symbolLoader = EnumerableExtensions.ViewReference<double>(key, indexRange, true);
            }
            IList<double> key2 = LineSite.CopyBuilder<TY>(yList);
            SymbolLoader<double> symbolLoader2 = EnumerableExtensions.ViewReference<double>(key2, indexRange, true);
            this.GenerateAssembly(symbolLoader, symbolLoader2, indexRange.Min);
        }

        /// <summary>
        /// Static fields of a generic class are separate for each closed type, so each TX, TY pair
        /// gets its own helpers, created once before first use.
        /// </summary>
        static ContextManager()
        {
            xTypeHelper = RegistrySet.ViewReference<TX>();
            yTypeHelper = RegistrySet.ViewReference<TY>();
        }

        private static readonly ActivityStack<TX> xTypeHelper;

        private static readonly ActivityStack<TY> yTypeHelper;
    }
}
