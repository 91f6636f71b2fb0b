/*
 * Provides list-shaped column storage for chart series plus an OHLC bar view over four point
 * series. DatabaseContext forwards every IList<T0>, IList and ISeriesColumn<T0> member to the
 * single field zl, so whatever object a constructor puts in zl decides the real behaviour. PageSet
 * puts a DiskList built with its capacity into zl, and reads out through one reused buffer once it
 * is full. FileSite reads bars by index from four series, using cached value columns where they
 * exist and the point objects otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quasalia.Controls.SciChart.Model.DataSeries;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal abstract class DatabaseContext<T0> : IEnumerable<T0>, IList<T0>, ISeriesColumn<T0>, IList
    {
        /// <summary>
        /// Subclasses may replace this in their constructor, as PageSet does, and every member
        /// below then acts on the replacement.
        /// </summary>
        protected ImageService<T0> zl = new ServerFactory<T0>(128);

        protected DatabaseContext()
        {
        }

        /// <summary>
        /// Clamps the requested window to the stored values before wrapping zl.HideStore. With
        /// Count 10, startIndex 7 and count 5, the window is 7 with length 3. With startIndex 12,
        /// it becomes 10 with length 0.
        /// </summary>
        public virtual SymbolLoader<T0> ViewReference(int startIndex, int count)
        {
            var num1 = startIndex > Count ? Count : startIndex;
            var num2 = Math.Min(Count - num1, count);
            return new SymbolLoader<T0>(zl.HideStore, num1, num2);
        }

        public T0[] HideStore()
        {
            return zl.HideStore;
        }

        public void Add(T0 item)
        {
            zl.Add(item);
        }

        public int Add(object value)
        {
            return ((IList) zl).Add(value);
        }

        public bool Contains(object value)
        {
            return ((IList) zl).Contains(value);
        }

        public void Clear()
        {
            zl.Clear();
        }

        /// <summary>
        /// Returns -1 for an empty list before any conversion, so an empty column never fails here.
        /// Otherwise the value is converted to T0 through Convert.ChangeType, which throws if it
        /// cannot convert.
        /// </summary>
        public int IndexOf(object value)
        {
            if (Count == 0)
                return -1;
            var obj = (T0) Convert.ChangeType(value, typeof (T0), null);
            return IndexOf(obj);
        }

        public void Insert(int index, object value)
        {
            zl.Insert(index, (T0) value);
        }

        public void Remove(object value)
        {
            zl.Remove((T0) value);
        }

        public bool Contains(T0 item)
        {
            return zl.Contains(item);
        }

        public void CopyTo(T0[] array, int arrayIndex)
        {
            zl.CopyTo(array, arrayIndex);
        }

        bool ICollection<T0>.Remove(T0 item)
        {
            return zl.Remove(item);
        }

        public T0 GetMinimum()
        {
            return zl.SelectClient();
        }

        public T0 GetMaximum()
        {
            return zl.ViewReference();
        }

        public void AddRange(IEnumerable<T0> items)
        {
            zl.SearchOptions(items);
        }

        public void InsertRange(int startIndex, IEnumerable<T0> values)
        {
            zl.HideDialog(startIndex, values);
        }

        public void RemoveRange(int startIndex, int count)
        {
            zl.DeployToolbar(startIndex, count);
        }

        public void HideStore(T0 item)
        {
            zl.Remove(item);
        }

        public int IndexOf(T0 item)
        {
            return zl.IndexOf(item);
        }

        public void Insert(int index, T0 item)
        {
            zl.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            zl.RemoveAt(index);
        }

        object IList.this[int index]
        {
            get { return zl[index]; }
            // The cast throws InvalidCastException when the value is not a T0. The same holds for
            // Insert and Remove taking object.
            set { ((IList<T0>) zl)[index] = (T0) value; }
        }

        public T0 this[int index]
        {
            get { return zl[index]; }
            set { ((IList<T0>) zl)[index] = value; }
        }

        public void CopyTo(Array array, int index)
        {
            ((IList) zl).CopyTo(array, index);
        }

        public int Count
        {
            get { return zl.Count; }
        }

        public object SyncRoot
        {
            // Callers that lock on SyncRoot lock zl itself. That object changes if a subclass
            // assigns a new zl.
            get { return zl; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool HasValues
        {
            get { return zl.Count != 0; }
        }

        public IEnumerator<T0> GetEnumerator()
        {
            return zl.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Declares no overrides of Add or the indexer, so writes still go straight to the DiskList
    /// held in zl.
    /// </summary>
    internal class PageSet<T0> : DatabaseContext<T0>
    {
        /// <summary>
        /// One array for the object's whole life. ViewReference and HideStore both fill and return
        /// it, so a later call overwrites what an earlier caller received.
        /// </summary>
        private readonly T0[] buffer;
        private readonly int capacity;

        public PageSet(int capacity)
        {
            this.capacity = capacity;
            zl = new DiskList<T0>(capacity);
            this.buffer = new T0[capacity];
        }

        /// <summary>
        /// Uses the same clamping as the base method. When the list holds exactly capacity items,
        /// ResolveDialog copies the window into the start of the shared buffer, and the result
        /// starts at 0. Otherwise the window indexes zl.HideStore directly from num1.
        /// </summary>
        public override SymbolLoader<T0> ViewReference(int startIndex, int count)
        {
            var num1 = startIndex > Count ? Count : startIndex;
            var num2 = Math.Min(Count - num1, count);
            if (zl.Count == capacity)
            {
                ((DiskList<T0>) zl).ResolveDialog(num1, this.buffer, 0, num2);
                return new SymbolLoader<T0>(this.buffer, 0, num2);
            }
            return new SymbolLoader<T0>(zl.HideStore, num1, num2);
        }

        /// <summary>
        /// Hides rather than overrides the base method, so a call through a DatabaseContext
        /// reference returns zl.HideStore instead. When full, the values are copied into the shared
        /// buffer. Otherwise ToArray allocates a fresh array of Count items.
        /// </summary>
        public new T0[] HideStore()
        {
            if (zl.Count == capacity)
            {
                zl.CopyTo(buffer, 0);
                return buffer;
            }
            return zl.ToArray();
        }

        public IList<T0> bpw()
        {
            return zl.HideStore;
        }
    }

    /// <summary>
    /// Count comes from the close series alone, so the other three series must hold at least as
    /// many points for the indexer to succeed.
    /// </summary>
    internal class FileSite : GenericPointSeriesBase<OhlcSeriesPoint>
    {
        private readonly IPointSeries openSeries;
        private readonly IPointSeries highSeries;
        private readonly IPointSeries lowSeries;
        private readonly IPointSeries closeSeries;
        private bool useIndexAsX;
        private int xBaseIndex;
        private readonly SymbolLoader<double> xValues;
        private readonly SymbolLoader<double> openValues;
        private readonly SymbolLoader<double> highValues;
        private readonly SymbolLoader<double> lowValues;
        private readonly SymbolLoader<double> closeValues;

        public FileSite(IPointSeries openSeries, IPointSeries highSeries, IPointSeries lowSeries, IPointSeries closeSeries)
        {
            this.openSeries = openSeries;
            this.highSeries = highSeries;
            this.lowSeries = lowSeries;
            this.closeSeries = closeSeries;

            // A series that is a LineList has its value column cached for direct indexing. For any
            // other series the field stays null, and reads fall back to series[index].Double_1.
            var list1 = openSeries as LineList;
            openValues = list1 != null ? list1.SearchOptions : null;
            var list2 = highSeries as LineList;
            highValues = list2 != null ? list2.SearchOptions : null;
            var list3 = lowSeries as LineList;
            lowValues = list3 != null ? list3.SearchOptions : null;
            var list4 = closeSeries as LineList;
            // Leaves xValues null and useIndexAsX false when the close series is not a LineList. X
            // values then always come from closeSeries[index].Double_0.
            if (list4 == null)
                return;
            xValues = list4.SelectClient;
            // Index-based X applies only when the close series is a LineList without an X column.
            useIndexAsX = xValues == null;
            xBaseIndex = list4.XBaseIndex;
            closeValues = list4.SearchOptions;
        }

        public override int Count
        {
            get { return closeSeries.Count; }
        }

        public override IPoint this[int index]
        {
            get
            {
                var num1 = openValues != null ? openValues[index] : openSeries[index].Double_1;
                var num2 = highValues != null ? highValues[index] : highSeries[index].Double_1;
                var num3 = lowValues != null ? lowValues[index] : lowSeries[index].Double_1;
                var num4 = closeValues != null ? closeValues[index] : closeSeries[index].Double_1;
                // With index-based X and xBaseIndex 100, bar 3 gets X 103.
                var gpd = new GenericPoint2D<OhlcSeriesPoint>(
                    useIndexAsX ? index + xBaseIndex : (xValues != null ? xValues[index] : closeSeries[index].Double_0),
                    new OhlcSeriesPoint(num1, num2, num3, num4));
                return gpd;
            }
        }

        /// <summary>
        /// Skips any bar whose high or low is NaN. For bars with high/low of 5/2, NaN/1 and 7/3,
        /// the result is 2 to 7.
        /// </summary>
        public override DoubleRange GetYRange()
        {
            var count = Count;
            // Starts inverted, so an empty series, or one where every bar has a NaN, yields a
            // range from double.MaxValue to double.MinValue.
            var num1 = double.MaxValue;
            var num2 = double.MinValue;
            for (var index = 0; index < count; ++index)
            {
                var num3 = highValues != null ? highValues[index] : highSeries[index].Double_1;
                var num4 = lowValues != null ? lowValues[index] : lowSeries[index].Double_1;
                if (!double.IsNaN(num3) && !double.IsNaN(num4))
                {
                    num1 = num1 < num4 ? num1 : num4;
                    num2 = num2 > num3 ? num2 : num3;
                    count = Math.Min(count, highSeries.Count);
                }
            }
            return new DoubleRange(num1, num2);
        }
    }
}
