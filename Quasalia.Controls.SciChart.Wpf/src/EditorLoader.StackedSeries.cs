/*
 * Presents one member of a stacking group as a single read-only data series whose Y value at each
 * index combines that member with every earlier member of the group. X values, count, X range,
 * index lookup and closest-point searches all come from a reference series. The reference series
 * is the first previous series, or the member itself when there are none, so the group's series
 * are expected to share X values and length. ToPointSeries resamples each previous series and the
 * member separately and hands the results to FileQueue, which adds them point by point. Windowed Y
 * ranges and hit-test values are computed while holding SyncRoot, and most editing, suspension and
 * FIFO members throw NotImplementedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quasalia.Controls.SciChart.Common.Extensions;
using Quasalia.Controls.SciChart.Model.DataSeries;
using Quasalia.Controls.SciChart.Numerics;
using Quasalia.Controls.SciChart.Numerics.CoordinateCalculators;
using Quasalia.Controls.SciChart.Visuals;
using Quasalia.Controls.SciChart.Visuals.RenderableSeries;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Internally used to wrap a data series together with the previous series of its stacking group, so that stacked series can use this "virtual" stacked data series instead
    /// </summary>
    internal partial class EditorLoader<TX, TY> : ISuspendable, IDataSeries, IStackedDataSeries
        where TX : IComparable
        where TY : IComparable
    {
        /// <summary>
        /// Lock object returned by SyncRoot. GetWindowedYRange and ToHitTestInfo hold it for their
        /// whole scan, so a caller holding it blocks those reads until it releases.
        /// </summary>
        private readonly object syncRoot = new object();
        /// <summary>
        /// Static per closed generic type, so every instance with the same TX and TY shares these
        /// objects. The Y range scan and the YValues indexer take their starting values and
        /// combining steps from YMath.
        /// </summary>
        internal static readonly ActivityStack<TY> YMath = RegistrySet.ViewReference<TY>();
        internal static readonly ActivityStack<TX> XMath = RegistrySet.ViewReference<TX>();

        /// <summary>
        /// Supplies X values, Count, X range, sort state and index searches. The public constructor
        /// sets it to the first previous series, or to the underlying series when the group has no
        /// earlier member.
        /// </summary>
        private readonly IDataSeries referenceSeries;
        /// <summary>
        /// Left null by the protected constructor. The base group getters, PublishPciture and
        /// OpenResource read these typed fields, so a derived type built that way overrides them,
        /// as ProcessInvoker does.
        /// </summary>
        private readonly IDataSeries<TX, TY> underlyingSeries;
        /// <summary>
        /// Earlier members of the stacking group in the order supplied, read by index in
        /// PublishPciture, the YValues indexer and ToPointSeries.
        /// </summary>
        private readonly List<IDataSeries<TX, TY>> previousSeries; 
        /// <summary>
        /// Backing delegate for DataSeriesChanged, replaced only through the CompareExchange loops
        /// in the accessors.
        /// </summary>
        private EventHandler<DataSeriesChangedEventArgs> dataSeriesChanged;
        private ISciChartSurface parentSurface;
        

        /// <summary>
        /// Protected constructor for derived types which supply the underlying and previous series themselves
        /// </summary>
        /// <param name="referenceSeries">The series used for X values, count and ranges</param>
        protected EditorLoader(IDataSeries referenceSeries)
        {
            this.referenceSeries = referenceSeries;
        }

        /// <summary>
        /// The list is stored by reference, not copied, so later changes to it change the stacked
        /// results. Example: previous [A, B] with underlying C gives reference series A, and each Y
        /// combines A, B and C at that index. An empty list gives reference C, and a null list
        /// throws from FirstOrDefault.
        /// </summary>
        public EditorLoader(List<IDataSeries<TX, TY>> previousSeries, IDataSeries<TX, TY> underlyingSeries) 
            : this(previousSeries.FirstOrDefault() ?? underlyingSeries)
        {
            this.previousSeries = previousSeries;
            this.underlyingSeries = underlyingSeries;
        }

        /// <summary>
        /// Occurs when the DataSeries has changed, for example count changed, append data, update data, remove data
        /// </summary>
        public event EventHandler<DataSeriesChangedEventArgs> DataSeriesChanged
        {
            // Lock-free add: combine the handler with a snapshot and publish it with
            // CompareExchange. If another thread replaced the delegate meanwhile, CompareExchange
            // returns that newer value and the loop retries from it, so concurrent subscriptions
            // are not lost.
            add
            {
                EventHandler<DataSeriesChangedEventArgs> prior;
                EventHandler<DataSeriesChangedEventArgs> current = dataSeriesChanged;

                do
                {
                    prior = current;

                    EventHandler<DataSeriesChangedEventArgs> updated = (EventHandler<DataSeriesChangedEventArgs>)Delegate.Combine(prior, value);
                    current = System.Threading.Interlocked.CompareExchange(ref dataSeriesChanged, updated, prior);

                } while (!ReferenceEquals(current, prior));
            }
            // Same retry pattern as add. Delegate.Remove returns its source unchanged when the
            // handler is not subscribed, so the loop stores the same delegate and exits after one
            // pass.
            remove
            {
                EventHandler<DataSeriesChangedEventArgs> prior;
                EventHandler<DataSeriesChangedEventArgs> current = dataSeriesChanged;

                do
                {
                    prior = current;

                    EventHandler<DataSeriesChangedEventArgs> updated = (EventHandler<DataSeriesChangedEventArgs>)Delegate.Remove(prior, value);
                    current = System.Threading.Interlocked.CompareExchange(ref dataSeriesChanged, updated, prior);

                } while (!ReferenceEquals(current, prior));
            }
        }

        /// <summary>
        /// Represents an object to synchronize access to the DataSeries.
        /// Use this object to synchronize access to DataSeries.XValues or DataSeries.YSeries values
        /// </summary>
        public object SyncRoot
        {
            get { return syncRoot; }
        }

        /// <summary>
        /// [Stacked data specific] Returns the underlying Non-stacked data series wrapped buy this IStackedDataSeries
        /// </summary>
        IDataSeries IStackedDataSeries.UnderlyingDataSeries
        {
            // Forwards to the protected virtual property, so interface callers see a derived
            // type's override.
            get { return UnderlyingDataSeries; }
        }

        /// <summary>
        /// [Stacked data specific] Returns the previous data series in the same group
        /// </summary>
        IList<IDataSeries> IStackedDataSeries.PreviousDataSeriesInSameGroup
        {
            get { return PreviousDataSeriesInSameGroup; }
        }

        /// <summary>
        /// Returns the underlying Non-stacked data series wrapped buy this IStackedDataSeries, virtual allowing overriding in
        /// derived types
        /// </summary>
        protected virtual IDataSeries UnderlyingDataSeries
        {
            get { return underlyingSeries; }
        }

        /// <summary>
        /// Returns the previous data series in the same group, virtual allowing overriding in derived types
        /// </summary>
        protected virtual IList<IDataSeries> PreviousDataSeriesInSameGroup
        {
            get
            {
                // Builds a new list on every read by upcasting each typed series. Callers get a
                // snapshot, and changes to it never reach previousSeries.
                return previousSeries.Select(AsDataSeries).ToList();
            }
        }

        /// <summary>
        /// Gets the type of XValues elements
        /// </summary>
        public Type XType { get { return referenceSeries.XType; } }

        /// <summary>
        /// Gets the type of YSeries elements
        /// </summary>
        public Type YType { get { return referenceSeries.YType; } }

        /// <summary>
        /// Returns the DataSeriesType
        /// </summary>
        public DataSeriesType DataSeriesType
        {
            // Reported as StackedXy whatever type the underlying series has.
            get { return DataSeriesType.StackedXy; }
        }

        /// <summary>
        /// The parent <see cref="ISciChartSurface"/> or null if not set
        /// </summary>
        public ISciChartSurface ParentSurface
        {
            get { return parentSurface; }
            set { parentSurface = value; }
        }
            
        /// <summary>
        /// Gets the name of the underlying DataSeries. The string value will appear in cursor legends
        /// </summary>
        public string SeriesName
        {
            get { return UnderlyingDataSeries.SeriesName; }
            // The name is read-only through the wrapper; it always comes from the underlying
            // series.
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Gets a flag indicating if the underlying <see cref="IDataSeries"/> has any values
        /// </summary>
        public bool HasValues
        {
            get { return UnderlyingDataSeries.HasValues; }
        }

        /// <summary>
        /// Gets the number of values present in the DataSeries
        /// </summary>
        public int Count
        {
            // Every index loop here is bounded by this count from the reference series, so each
            // member of the group needs at least this many Y values.
            get { return referenceSeries.Count; }
        }

        public bool IsSorted
        {
            get { return referenceSeries.IsSorted; }
        }

        /// <summary>
        /// Always returns null for a stacked data series
        /// </summary>
        public IComparable LatestYValue
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the X values of the underlying series as a list of the closed generic type
        /// </summary>
        public virtual IList<TX> OpenResource
        {
            get
            {
                // Returns the underlying series' own list, not a copy. ToHitTestInfo indexes it
                // with indices checked against the reference Count.
                return underlyingSeries.XValues;
            } 
        }

        /// <summary>
        /// The untyped X list comes from the reference series, which is a different series from the
        /// one OpenResource reads whenever previous series exist.
        /// </summary>
        IList IDataSeries.XValues
        {
            get { return referenceSeries.XValues; }
        }

        /// <summary>
        /// Gets a list view over the Y values of this stacked series
        /// </summary>
        public IList YValues
        {
            get
            {
                // A new view on each read. It holds only this owner and computes values when
                // indexed, so nothing is cached between reads.
                return new DirectoryFactory<TX, TY>(this);
            }
        }

        /// <summary>
        /// Gets the X DataRange covered by all points in the DataSeries
        /// </summary>
        public IRange XRange
        {
            get
            {
                return referenceSeries.XRange;
            }
        }

        /// <summary>
        /// Marked obsolete as errors, so code that reads these members fails to compile. Y ranges
        /// are obtained through GetWindowedYRange instead.
        /// </summary>
        [Obsolete("YRange, YMin, YMinPositive, XMinPositive are all obsolete for performance reasons, Sorry!", true)]
        public IComparable YMin
        {
            get { throw new NotImplementedException(); }
        }

        [Obsolete("YRange, YMin, YMinPositive, XMinPositive are all obsolete for performance reasons, Sorry!", true)]
        public IComparable YMinPositive
        {
            get { throw new NotImplementedException(); }
        }

        [Obsolete("YRange, YMin, YMinPositive, XMinPositive are all obsolete for performance reasons, Sorry!", true)]
        public IComparable YMax
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// X extremes come from the reference series, consistent with XRange and Count.
        /// </summary>
        public IComparable XMin
        {
            get { return referenceSeries.XMin; }
        }

        [Obsolete("YRange, YMin, YMinPositive, XMinPositive are all obsolete for performance reasons, Sorry!", true)]
        public IComparable XMinPositive
        {
            get { throw new NotImplementedException(); }
        }

        public IComparable XMax
        {
            get { return referenceSeries.XMax; }
        }

        public bool IsFifo
        {
            get { throw new NotImplementedException(); }
        }

        public int? FifoCapacity
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        [Obsolete("IsAttached is obsolete because there is no DataSeriesSet now")]
        public bool IsAttached
        {
            get { throw new NotImplementedException(); }
        }

        [Obsolete("XRange, YRange, XMin, YMin are all obsolete for performance reasons, Sorry!", true)]
        public IRange YRange
        {
            get { throw new NotImplementedException(); }
        }

        public int FindIndex(IComparable x, SearchMode searchMode = SearchMode.Exact)
        {
            throw new NotImplementedException();
        }

        public IPointSeries ToPointSeries(IList column, ResamplingMode resamplingMode, IndexRange pointRange, int viewportWidth, bool isCategoryAxis)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Used internally in top-level stacked series collections to retrieve the component derived from this series.
        /// Returns this instance
        /// </summary>
        public IDataSeries ToStackedDataSeriesComponent(IEnumerable<IDataSeries> previousDataSeriesInSameGroup)
        {
            // Already a stacked component, so the supplied group is ignored and the same instance
            // is returned. AddinScope.ViewReference reaches this method.
            return this;
        }

        public void InvalidateParentSurface(RangeMode rangeMode)
        {
            throw new NotImplementedException();
        }

        public bool IsSuspended
        {
            get { throw new NotImplementedException(); }
        }

        public IUpdateSuspender SuspendUpdates()
        {
            throw new NotImplementedException();
        }

        public void ResumeUpdates(IUpdateSuspender suspender)
        {
            throw new NotImplementedException();
        }

        public void DecrementSuspend()
        {
            throw new NotImplementedException();
        }

        public void DisconnectSelection(int index)
        {
            throw new NotImplementedException();
        }

        public void DisconnectSelection(int index, int count)
        {
            throw new NotImplementedException();
        }

        public void Clear()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// [PERFORMANCE CRITICAL] Returns a list of points in device coordinates. Used internally
        /// </summary>
        /// <param name="resamplingMode">The resample mode to apply for a range of data</param>
        /// <param name="pointRange">The range of data to use</param>
        /// <param name="viewportWidth">The width of the viewport passed to the resampler</param>
        /// <param name="isCategoryAxis">Whether to this is to be resampled as a CategoryAxis</param>
        /// <param name="dataIsDisplayedAs2D">Not used, false is passed to the resampled series</param>
        /// <param name="visibleXRange">Optional: Provides a visible range for the resampler</param>
        /// <param name="factory">Optional: Provides the definition for the resampler</param>
        public IPointSeries ToPointSeries(ResamplingMode resamplingMode, IndexRange pointRange, int viewportWidth, bool isCategoryAxis, bool? dataIsDisplayedAs2D, IRange visibleXRange, IPointResamplerFactory factory)
        {
            // Each previous series is resampled with the same mode, index range, viewport,
            // category flag and visible X range as the underlying series, so point i of every
            // result lines up. The 2D flag is forced to false. Group order is kept, and FileQueue
            // sums the results per point.
            var resampledPreviousSeriesInSameGroup = PreviousDataSeriesInSameGroup
                .Select(series => series.ToPointSeries(resamplingMode, pointRange, viewportWidth, isCategoryAxis, false, visibleXRange, factory)).ToList();

            IPointSeries resampledSeries = UnderlyingDataSeries.ToPointSeries(resamplingMode, pointRange, viewportWidth, isCategoryAxis, false, visibleXRange, factory);

            return new FileQueue(resampledSeries, resampledPreviousSeriesInSameGroup); 
        }

        public IndexRange GetIndicesRange(IRange visibleRange)
        {
            // Index range is resolved against the reference series' X values.
            return referenceSeries.GetIndicesRange(visibleRange);  
        }

        public IRange GetWindowedYRange(IRange xRange)
        {
            // Convenience overloads: both forward with getPositiveRange false, so the minimum is
            // taken from every value.
            return GetWindowedYRange(xRange, false);
        }

        public IRange GetWindowedYRange(IndexRange xIndexRange)
        {
            return GetWindowedYRange(xIndexRange, false);
        }

        /// <summary>
        /// [PERFORMANCE CRITICAL] For a given X range, iterates through the stacked YValues returning the minimum and maximum in the range.
        /// </summary>
        /// <param name="xIndexRange">The XRange in values (index based not value based)</param>
        /// <param name="getPositiveRange">If true, the minimum is only replaced by positive values</param>
        public IRange GetWindowedYRange(IndexRange xIndexRange, bool getPositiveRange)
        {
            // The lock is held for the whole scan, so ToHitTestInfo and other SyncRoot holders
            // cannot run between indices.
            lock (SyncRoot)
            {
                TY windowMax = YMath.ViewReference;
                TY windowMin = YMath.SelectClient;
                int i = Math.Max(xIndexRange.Min, 0);
                int max = Math.Min(xIndexRange.Max, Count-1);

                // Per index, the minimum candidate comes from DisconnectSelection and, when
                // getPositiveRange is set, passes through PositiveOrPrevious. The maximum is
                // folded through PublishPciture, which receives the running value and returns the
                // next one.
                for (; i <= max; i++)
                {
                    TY value = DisconnectSelection(i, windowMin);
                    windowMin = getPositiveRange ? PositiveOrPrevious(windowMin, value) : value;
                    windowMax = PublishPciture(i, windowMax); 
                }

                return ToDoubleRange(windowMin, windowMax);  
            }
        }

        /// <summary>
        /// Returns value only when it compares strictly greater than the SearchOptions value of the
        /// RegistrySet helper for T; an equal or smaller value returns previous. DateTime and
        /// TimeSpan skip the comparison and always return previous.
        /// </summary>
        protected T PositiveOrPrevious<T>(T previous, T value) where T : IComparable
        {
            if (typeof(T) == typeof(DateTime))
            {
                return previous; // DateTime search arithmetic is not applicable
            }
            if (typeof(T) == typeof(TimeSpan))
            {
                return previous; // TimeSpan search arithmetic is not applicable
            }
            
            var zero = RegistrySet.ViewReference<T>().SearchOptions;
            return value.CompareTo(zero) > 0 ? value : previous;
        }

        public TY DisconnectSelection(int index, TY current)
        {
            return YMath.SearchOptions;
        }


        /// <summary>
        /// Starting from YMath.SearchOptions, folds in the Y at index of every previous series and
        /// then the underlying series using YMath.PublishPciture. When YMath.EnableStream is false
        /// for that total, it is combined with currentMax through HideDialog; otherwise currentMax
        /// comes back unchanged. Every series must hold a Y at index.
        /// </summary>
        public virtual TY PublishPciture(int index, TY currentMax)
        {
            TY metric = YMath.SearchOptions;

            foreach (var series in previousSeries)
            {
                metric = YMath.PublishPciture(metric, series.YValues[index]);
            }

            metric = YMath.PublishPciture(metric, underlyingSeries.YValues[index]);
            return !YMath.EnableStream(metric) ? YMath.HideDialog(currentMax, metric) : currentMax;
        }

        /// <summary>
        /// For DateTime, both ends become tick counts. Otherwise both ends must pass
        /// DirectorySet.ViewReference before being converted with bpp. If either fails, the result
        /// spans double.MinValue to double.MaxValue, so callers always get a non-null range.
        /// </summary>
        private DoubleRange ToDoubleRange(IComparable min, IComparable max)
        {
            if (typeof(TY) == typeof(DateTime))
            {
                var minDate = (DateTime) min;
                return new DoubleRange(minDate.Ticks, ((DateTime)max).Ticks);
            }
            if (DirectorySet.ViewReference(min) && DirectorySet.ViewReference(max))
            {
                var dblMin = BuilderSettings.ToDouble(min);
                var dblMax = BuilderSettings.ToDouble(max);
                return new DoubleRange(dblMin, dblMax);
            }
            else
            {
                return new DoubleRange(double.MinValue, double.MaxValue);
            }
        }

        /// <summary>
        /// Returns a <see cref="HitTestInfo"/> object by the original data-series index with properties populated with information such as YValue, XValue, etc
        /// </summary>
        public HitTestInfo ToHitTestInfo(int index)
        {
            HitTestInfo info = HitTestInfo.Empty;
            // Prevent threading problems when index is changing in parallel thread
            lock (SyncRoot)
            {
                // Bounds are checked against the reference Count. A negative or too-large index
                // returns HitTestInfo.Empty and leaves the other fields unset.
                if (index >= 0 && index < Count)
                {
                    info = new HitTestInfo()
                    {
                        DataSeriesType = DataSeriesType,
                        DataSeriesName = SeriesName,
                        DataSeriesIndex = index
                    };

                    // The selector reads the captured index rather than its own int parameter, and
                    // converts each Y to double through BuilderSettings.ToDouble.
                    Func<IDataSeries, int, double> selectorToUse = (ds, i) => BuilderSettings.ToDouble((IComparable)ds.YValues[index]);
                    double displayValue = selectorToUse(UnderlyingDataSeries, index);
                    // YValue is the stacked top and Y1Value the member's own value. Example:
                    // previous Ys 2 and 3 with this member's 4 give YValue 9 and Y1Value 4.
                    double displayValueWithPreviousStacks = PreviousDataSeriesInSameGroup.Sum(ds => selectorToUse(ds, index));
                    displayValueWithPreviousStacks += displayValue;

                    // X comes from OpenResource, which ProcessInvoker replaces with X values
                    // converted to doubles.
                    info.XValue = (IComparable)OpenResource[index];
                    info.YValue = (IComparable)displayValueWithPreviousStacks;
                    info.Y1Value = (IComparable)displayValue;
                }
            }

            return info;   
        }

        /// <summary>
        /// Given an x,y coordinate in data-series independent units, and an x,y scale to apply, and a maximum X-distance, find the index of the closest point 
        /// </summary>
        public int FindClosestPoint(IComparable x, IComparable y, double xyScaleRatio, double maxXDistance)
        {
            // Both searches run on the reference series, not on stacked values, so the returned
            // index refers to the reference series' points.
            return referenceSeries.FindClosestPoint(x, y, xyScaleRatio, maxXDistance);
        }

        public int FindClosestLine(IComparable x, IComparable y, double xyScaleRatio, double maxXDistance, LineDrawMode drawNanAs)
        {
            return referenceSeries.FindClosestLine(x, y, xyScaleRatio, maxXDistance, drawNanAs);
        }

        /// <summary>
        /// Upcast used as a method group in PreviousDataSeriesInSameGroup.
        /// </summary>
        private static IDataSeries AsDataSeries(IDataSeries<TX, TY> series)
        {
            return series;
        }

        /// <summary>
        /// Read-only IList view over an owner's stacked Y values. Only the indexer getter returns
        /// data; every other member throws NotImplementedException, so the view cannot be counted,
        /// enumerated or copied.
        /// </summary>
        private class DirectoryFactory<TXValue, TYValue> : IList where TXValue : IComparable where TYValue : IComparable 
        {
            private readonly EditorLoader<TXValue, TYValue> owner;

            public DirectoryFactory(EditorLoader<TXValue, TYValue> owner)
            {
                this.owner = owner;
            }

            public int Add(object value)
            {
                throw new NotImplementedException();
            }

            public void Clear()
            {
                throw new NotImplementedException();
            }

            public bool Contains(object value)
            {
                throw new NotImplementedException();
            }

            public int IndexOf(object value)
            {
                throw new NotImplementedException();
            }

            public void Insert(int index, object value)
            {
                throw new NotImplementedException();
            }

            public bool IsFixedSize
            {
                get { throw new NotImplementedException(); }
            }

            public bool IsReadOnly
            {
                get { throw new NotImplementedException(); }
            }

            public void Remove(object value)
            {
                throw new NotImplementedException();
            }

            public void RemoveAt(int index)
            {
                throw new NotImplementedException();
            }

            public object this[int index]
            {
                get
                {
                    // Starts from the underlying series' Y at index and folds in every previous
                    // series' Y at that same index using YMath.PublishPciture.
                    var windowMaxIndex = index;
                    TYValue windowMax = owner.underlyingSeries.YValues[windowMaxIndex];
                    foreach (var series in owner.previousSeries)
                    {
                        windowMax = EditorLoader<TXValue, TYValue>.YMath.PublishPciture(windowMax, series.YValues[windowMaxIndex]);
                    }

                    return windowMax;
                }
                set
                {
                    throw new NotImplementedException();
                }
            }

            public void CopyTo(Array array, int index)
            {
                throw new NotImplementedException();
            }

            public int Count
            {
                get { throw new NotImplementedException(); }
            }

            public bool IsSynchronized
            {
                get { throw new NotImplementedException(); }
            }

            public object SyncRoot
            {
                get { throw new NotImplementedException(); }
            }

            public IEnumerator GetEnumerator()
            {
                throw new NotImplementedException();
            }
        }
    }
}
