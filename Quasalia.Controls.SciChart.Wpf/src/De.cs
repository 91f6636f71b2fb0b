/*
 * Presents one column of a heatmap's two-dimensional array as a read-only list, and picks a
 * sortedness tracker for an element type. ControlSet takes the series, functions that map indexes
 * to X and Y values, and a column index. Its point properties give that column's X span from
 * xIndex to xIndex + 1 and its Y span from row 0 to row height. Its two factory methods wrap
 * either the raw double array or a colour-index array built from a colour map. The wrappers
 * support only Count and the indexer getter, and every other list member throws
 * NotSupportedException.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    using System.Collections;
    using System.Collections.Generic;

    using Quasalia.Controls.SciChart.Model.DataSeries;

    /// <summary>
    /// One instance stands for a single column of cells. xValues and yValues must accept an index
    /// one past the last cell, because the spans below read xIndex + 1 and height.
    /// </summary>
    internal class ControlSet<TX, TY> :
        IPoint, ControlProvider
        where TX : System.IComparable
        where TY : System.IComparable
    {
        private readonly int xIndex;
        private readonly System.Func<int, TX> xValues;
        private readonly System.Func<int, TY> yValues;
        /// <summary>
        /// Taken from ArrayHeight at construction, it becomes the Count of both column lists, so it
        /// must not exceed the first dimension of the arrays they wrap.
        /// </summary>
        private readonly int height;
        private readonly EmulatorTree series;

        #region ctor

        public ControlSet(IHeatmap2DArrayDataSeries series, System.Func<int, TX> xValues, System.Func<int, TY> yValues, int xIndex)
        {
            this.height = series.ArrayHeight;
            this.xIndex = xIndex;
            this.xValues = xValues;
            this.yValues = yValues;
            // The cast throws InvalidCastException if the series is not an EmulatorTree, and the
            // factory methods call EnableStream and GetArray2D on the cast value.
            this.series = (EmulatorTree)series;
        }

        #endregion

        #region IPoint

        public double Double_0
        {
            get { return BuilderSettings.ToDouble(xValues(xIndex)); }
        }

        public double Double_1
        {
            get { return BuilderSettings.ToDouble(yValues(height)); }
        }

        public double ViewReference
        {
            get { return BuilderSettings.ToDouble(xValues(xIndex)); }
        }

        /// <summary>
        /// The column's right edge is the next X value, so a column at xIndex 3 spans xValues(3) to
        /// xValues(4).
        /// </summary>
        public double SelectClient
        {
            get { return BuilderSettings.ToDouble(xValues(xIndex + 1)); }
        }

        /// <summary>
        /// Y covers the whole column, so for height 4 the span is yValues(0) to yValues(4), one
        /// step past the last row.
        /// </summary>
        public double SearchOptions
        {
            get { return BuilderSettings.ToDouble(yValues(0)); }
        }

        public double HideDialog
        {
            get { return BuilderSettings.ToDouble(yValues(height)); }
        }

        #endregion

        #region ControlProvider

        /// <summary>
        /// Each call makes a new wrapper over the int array that EnableStream produces for the
        /// given colour map.
        /// </summary>
        public System.Collections.Generic.IList<int> DeployToolbar(PaneEventArgs colorMap)
        {
            return new ControlSet<TX, TY>.IntColumn(this.height, this.series.EnableStream(colorMap), this.xIndex);
        }

        public IList<double> HideStore()
        {
            return new ControlSet<TX, TY>.DoubleColumn(this.height, this.series.GetArray2D(), this.xIndex);
        }

        /// <summary>
        /// The indexer reads array[index, column] on every access, so the wrapper itself copies
        /// nothing, and an index outside the array throws IndexOutOfRangeException.
        /// </summary>
        private class IntColumn : System.Collections.Generic.IList<int>
        {
            private readonly int count;
            private readonly int column;
            private readonly int[,] array;

            public IntColumn(int count, int[,] array, int column) {
                this.column = column;
                this.count = count;
                this.array = array;
            }

            public int IndexOf(int item) {
                throw new System.NotSupportedException();
            }

            public void Insert(int index, int item) {
                throw new System.NotSupportedException();
            }

            public void RemoveAt(int index) {
                throw new System.NotSupportedException();
            }

            public int this[int index] {
                get { return this.array[index, this.column]; }
                set { throw new System.NotSupportedException(); }
            }

            public void Add(int item) {
                throw new System.NotSupportedException();
            }

            public void Clear() {
                throw new System.NotSupportedException();
            }

            public bool Contains(int item) {
                throw new System.NotSupportedException();
            }

            public void CopyTo(int[] array, int arrayIndex) {
                throw new System.NotSupportedException();
            }

            public int Count
            {
                get { return this.count; }
            }

            public bool IsReadOnly
            {
                get { throw new System.NotSupportedException(); }
            }

            public bool Remove(int item) {
                throw new System.NotSupportedException();
            }

            public IEnumerator<int> GetEnumerator() {
                throw new System.NotSupportedException();
            }

            IEnumerator IEnumerable.GetEnumerator() {
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Works the same as IntColumn, but over the double array returned by GetArray2D, so it
        /// yields the cells' raw values instead of palette indexes.
        /// </summary>
        private class DoubleColumn : System.Collections.Generic.IList<double>
        {
            private readonly int count;
            private readonly int column;
            private readonly double[,] array;

            public DoubleColumn(int count, double[,] array, int column) {
                this.column = column;
                this.count = count;
                this.array = array;
            }

            public int IndexOf(double item) {
                throw new System.NotSupportedException();
            }

            public void Insert(int index, double item) {
                throw new System.NotSupportedException();
            }

            public void RemoveAt(int index) {
                throw new System.NotSupportedException();
            }

            public double this[int index]
            {
                get { return this.array[index, this.column]; }
                set { throw new System.NotSupportedException(); }
            }

            public void Add(double item) {
                throw new System.NotSupportedException();
            }

            public void Clear() {
                throw new System.NotSupportedException();
            }

            public bool Contains(double item) {
                throw new System.NotSupportedException();
            }

            public void CopyTo(double[] array, int arrayIndex) {
                throw new System.NotSupportedException();
            }

            public int Count
            {
                get { return this.count; }
            }

            public bool IsReadOnly
            {
                get { throw new System.NotSupportedException(); }
            }

            public bool Remove(double item) {
                throw new System.NotSupportedException();
            }

            public IEnumerator<double> GetEnumerator() {
                throw new System.NotSupportedException();
            }

            IEnumerator IEnumerable.GetEnumerator() {
                throw new System.NotSupportedException();
            }
        }

        #endregion
    }

    internal static class ConnectionStream
    {
        /// <summary>
        /// Double gets DialogSerializer, float gets WindowContext, and any other type, for example
        /// int, gets a generic TemplateQueue&lt;T&gt;.
        /// </summary>
        internal static DirectorySerializer<T> ViewReference<T>()
            where T : System.IComparable
        {
            if (typeof(T) == typeof(double)) {
                // Casting through object is needed because the compiler cannot convert a concrete
                // class to DirectorySerializer<T> while T is still open, and the typeof check
                // makes this cast succeed at runtime.
                return (DirectorySerializer<T>)(object)new DialogSerializer();
            }
            if (typeof(T) == typeof(float)) {
                return (DirectorySerializer<T>)(object)new WindowContext();
            }
            return new TemplateQueue<T>();
        }
    }
}
