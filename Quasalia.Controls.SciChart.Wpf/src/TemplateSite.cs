/*
 * Presents one column, xIndex, of a heatmap 2D array series as a point whose bounds come from the
 * two index delegates: x runs from xValueAt(xIndex) to xValueAt(xIndex + 1), and y from
 * yValueAt(0) to yValueAt(arrayHeight). Because the upper bounds use xIndex + 1 and arrayHeight,
 * each delegate must accept one index past the last cell. ResolveGroup and TestSelection return
 * list views over that column of an int[,] from PublishStub and of the series' double[,], reading
 * array[row, xIndex] on each access. The views support only the indexer getter and Count; every
 * other member, enumeration included, throws NotSupportedException, so callers must loop by index.
 */
using System.Collections;
using System.Collections.Generic;
using Quasalia.Controls.SciChart.Model.DataSeries;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Point on a 2D array data series that exposes one column of the array as lists.
    /// </summary>
    internal class TemplateSite<TX, TY> : MenuItemInvoker, IPoint where TX : System.IComparable where TY : System.IComparable
    {
        /// <summary>
        /// Column of the 2D array this point stands for, and also the lower x edge index.
        /// </summary>
        private readonly int xIndex;
        private readonly AssistantDesigner dataSeries;
        private readonly System.Func<int, TX> xValueAt;
        private readonly System.Func<int, TY> yValueAt;
        /// <summary>
        /// Row count captured once at construction, so later changes to the series' height are not
        /// seen; it is both the upper y edge index and the views' Count.
        /// </summary>
        private readonly int arrayHeight;
        public TemplateSite(IHeatmap2DArrayDataSeries dataSeries, System.Func<int, TX> xValueAt, System.Func<int, TY> yValueAt, int xIndex)
        {
            this.arrayHeight = dataSeries.ArrayHeight;
            this.xIndex = xIndex;
            this.xValueAt = xValueAt;
            this.yValueAt = yValueAt;
            // The cast throws InvalidCastException unless the series is also an AssistantDesigner,
            // which supplies PublishStub and GetArray2D.
            this.dataSeries = (AssistantDesigner)dataSeries;
        }

        /// <summary>
        /// Same value as CopyBuilder: the lower x edge of the column.
        /// </summary>
        public double X
        {
            get
            {
                return BuilderSettings.ToDouble(xValueAt.Invoke(xIndex));
            }
        }

        /// <summary>
        /// Same value as ShowOptions: the y value at index arrayHeight.
        /// </summary>
        public double Y
        {
            get
            {
                return BuilderSettings.ToDouble(yValueAt.Invoke(arrayHeight));
            }
        }

        public double CopyBuilder
        {
            get
            {
                return BuilderSettings.ToDouble(xValueAt.Invoke(xIndex));
            }
        }

        /// <summary>
        /// Upper x edge; for xIndex 4 it reads xValueAt(5).
        /// </summary>
        public double JoinControl
        {
            get
            {
                return BuilderSettings.ToDouble(xValueAt.Invoke(xIndex + 1));
            }
        }

        /// <summary>
        /// Lower y edge, read at row index 0.
        /// </summary>
        public double BuildMenuItem
        {
            get
            {
                return BuilderSettings.ToDouble(yValueAt.Invoke(0));
            }
        }

        public double ShowOptions
        {
            get
            {
                return BuilderSettings.ToDouble(yValueAt.Invoke(arrayHeight));
            }
        }


        /// <summary>
        /// The int[,] is built by the series from colorMap; the view's Count is arrayHeight and
        /// every read goes straight to that array.
        /// </summary>
        public IList<int> ResolveGroup(PaneEventArgs colorMap)
        {
            return new PluginScope(arrayHeight, dataSeries.PublishStub(colorMap), xIndex);
        }

        /// <summary>
        /// Same kind of view over the series' double values, with the same row count.
        /// </summary>
        public IList<double> TestSelection()
        {
            return new VectorSet(arrayHeight, dataSeries.GetArray2D(), xIndex);
        }

        /// <summary>
        /// Read-only int column view: the index picks the row while the column stays fixed.
        /// </summary>
        private class PluginScope : IList<int>
        {
            private readonly int count;
            private readonly int column;
            private readonly int[,] array;

            public PluginScope(int count, int[,] array, int column)
            {
                this.column = column;
                this.count = count;
                this.array = array;
            }

            public int IndexOf(int item)
            {
                throw new System.NotSupportedException();
            }

            public void Insert(int index, int item)
            {
                throw new System.NotSupportedException();
            }

            public void RemoveAt(int index)
            {
                throw new System.NotSupportedException();
            }

            public int this[int index]
            {
                get
                {
                    // No check against count: an index outside the array's first dimension throws
                    // IndexOutOfRangeException from the array itself.
                    return array[index, column];
                }
                set
                {
                    throw new System.NotSupportedException();
                }
            }

            public void Add(int item)
            {
                throw new System.NotSupportedException();
            }

            public void Clear()
            {
                throw new System.NotSupportedException();
            }

            public bool Contains(int item)
            {
                throw new System.NotSupportedException();
            }

            public void CopyTo(int[] array, int arrayIndex)
            {
                throw new System.NotSupportedException();
            }

            public int Count
            {
                get
                {
                    return count;
                }
            }

            public bool IsReadOnly
            {
                get
                {
                    // Even this query throws, so code that probes IsReadOnly before writing cannot
                    // use the list.
                    throw new System.NotSupportedException();
                }
            }

            public bool Remove(int item)
            {
                throw new System.NotSupportedException();
            }

            public IEnumerator<int> GetEnumerator()
            {
                // LINQ calls such as ToList reach this or CopyTo and throw as well.
                throw new System.NotSupportedException();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Double counterpart of PluginScope with the same rules: row-indexed reads of a fixed
        /// column, with Count set at construction.
        /// </summary>
        private class VectorSet : IList<double>
        {
            private readonly int count;
            private readonly int column;
            private readonly double[,] array;

            public VectorSet(int count, double[,] array, int column)
            {
                this.column = column;
                this.count = count;
                this.array = array;
            }

            public int IndexOf(double item)
            {
                throw new System.NotSupportedException();
            }

            public void Insert(int index, double item)
            {
                throw new System.NotSupportedException();
            }

            public void RemoveAt(int index)
            {
                throw new System.NotSupportedException();
            }

            public double this[int index]
            {
                get
                {
                    // Read at call time, so later changes to the array show through the view.
                    return array[index, column];
                }
                set
                {
                    throw new System.NotSupportedException();
                }
            }

            public void Add(double item)
            {
                throw new System.NotSupportedException();
            }

            public void Clear()
            {
                throw new System.NotSupportedException();
            }

            public bool Contains(double item)
            {
                throw new System.NotSupportedException();
            }

            public void CopyTo(double[] array, int arrayIndex)
            {
                throw new System.NotSupportedException();
            }

            public int Count
            {
                get
                {
                    return count;
                }
            }

            public bool IsReadOnly
            {
                get
                {
                    throw new System.NotSupportedException();
                }
            }

            public bool Remove(double item)
            {
                throw new System.NotSupportedException();
            }

            public IEnumerator<double> GetEnumerator()
            {
                throw new System.NotSupportedException();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                throw new System.NotSupportedException();
            }
        }
    }
}
