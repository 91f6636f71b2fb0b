/*
 * Runs one full chart render pass for a SciChartSurface. It checks that the surface can be drawn,
 * auto-ranges and arranges the axes, builds a RenderPassInfo from every renderable series, then
 * draws axes, series and annotations into the given render context. Data flows from the X visible
 * ranges into per-series index ranges and resampled point series, which then feed category X axes
 * and Y ranging before a coordinate calculator is captured per axis Id. The order matters: X
 * ranges must be set before series are sliced, and Y ranges and calculators only after that.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;

    using Quasalia.Controls.SciChart.Common;
    using Quasalia.Controls.SciChart.Common.Extensions;
    using Quasalia.Controls.SciChart.Model.DataSeries;
    using Quasalia.Controls.SciChart.Numerics;
    using Quasalia.Controls.SciChart.Numerics.CoordinateCalculators;
    using Quasalia.Controls.SciChart.Rendering.Common;
    using Quasalia.Controls.SciChart.Services;
    using Quasalia.Controls.SciChart.Utility;
    using Quasalia.Controls.SciChart.Visuals;
    using Quasalia.Controls.SciChart.Visuals.Annotations;
    using Quasalia.Controls.SciChart.Visuals.Axes;
    using Quasalia.Controls.SciChart.Visuals.Events;
    using Quasalia.Controls.SciChart.Visuals.Events.Messages;
    using Quasalia.Controls.SciChart.Visuals.RenderableSeries;

    using JetBrains.Annotations;

    /// <summary>
    /// Renderer bound to the one surface given at construction, while most helpers are static and
    /// take the surface as a parameter.
    /// </summary>
    internal class TreeNodeAttribute : ISciChartRenderer
    {
        private readonly SciChartSurface _sciChartSurface;

        internal TreeNodeAttribute(SciChartSurface sciChartSurface)
        {
            _sciChartSurface = sciChartSurface;
        }

        /// <summary>
        /// Two checks guard the pass. The first covers the collections and the render surface and
        /// runs before any layout. The second needs the arranged size, so it runs after
        /// PerformLayoutPass, and when it fails the render context is left uncleared. The returned
        /// error code carries whatever reasons were found and is returned even when drawing
        /// succeeds.
        /// </summary>
        public RendererErrorCode RenderLoop(IRenderContext2D renderContext)
        {
            RendererErrorCode errorCode;
            if (!ShouldRunRenderPass(_sciChartSurface, out errorCode))
            {
                // On a failed first check, every axis and the render context are cleared before
                // the reason is returned.
                _sciChartSurface.XAxes.ForEachDo(axis => axis.Clear());
                _sciChartSurface.YAxes.ForEachDo(axis => axis.Clear());

                renderContext.Clear();
                return errorCode;
            }

            // All layout and drawing happen while the surface's updates are suspended, and
            // ResumeTargetOnDispose is switched off before any work, as with every suspender in
            // this class.
            using (var suspender = _sciChartSurface.SuspendUpdates())
            {
                suspender.ResumeTargetOnDispose = false;
                SciChartDebugLogger.Instance.WriteLine("Start RenderLoop");

                var arrangedSize = this.PerformLayoutPass(_sciChartSurface);

                // Example: an arranged size of 1 x 300 fails this check, because both width and
                // height must be at least 2.
                if (ShouldRunRenderPass(_sciChartSurface, arrangedSize, out errorCode))
                {
                    var passInfo = GetRenderPassInfo(_sciChartSurface, arrangedSize);
                    // The context is cleared only once the pass info is ready; axes are then drawn
                    // before series, and annotations are repositioned last from the same pass
                    // info.
                    renderContext.Clear();

                    RenderAxes(_sciChartSurface, passInfo, renderContext);
                    RenderSeries(_sciChartSurface, passInfo, renderContext);
                    RenderSurfaceCompleted(_sciChartSurface, passInfo);

                    _sciChartSurface.OnSciChartRendered();
                }
            }

            return errorCode;
        }

        /// <summary>
        /// The checks run in order and stop at the first failure, so the reason holds at most one
        /// message. A CategoryDateTimeAxis as X axis also requires at least one renderable series.
        /// On success the reason stays empty.
        /// </summary>
        private bool ShouldRunRenderPass(ISciChartSurface surface, out RendererErrorCode errorCode)
        {
            var shouldRenderPass = true;
            string reason = string.Empty;
            if (surface.RenderSurface == null)
            {
                reason = Strings.RenderSurfaceNull + Environment.NewLine;
                shouldRenderPass = false;
            }
            else if (surface.XAxes == null || surface.YAxes == null)
            {
                reason = Strings.AxisCollectionsNull + Environment.NewLine;
                shouldRenderPass = false;
            }
            else if (surface.XAxes.IsNullOrEmpty())
            {
                reason = Strings.XAxisCollectionNull + Environment.NewLine;
                shouldRenderPass = false;
            }
            else if (surface.YAxes.IsNullOrEmpty())
            {
                reason = Strings.YAxisCollectionNull + Environment.NewLine;
                shouldRenderPass = false;
            }
            else if (surface.XAxis is CategoryDateTimeAxis)
            {
                if (surface.RenderableSeries.IsNullOrEmpty())
                {
                    reason = Strings.CategoryCountIsZero + Environment.NewLine;
                    shouldRenderPass = false;
                }
            }

            errorCode = new RendererErrorCode(reason);
            return shouldRenderPass;
        }

        /// <summary>
        /// Unlike the first check, this one gathers every failing reason. Only size, visible ranges
        /// and tick providers decide the result: an empty series list or a series with no
        /// DataSeries adds text to the reason but still lets the pass run.
        /// </summary>
        private bool ShouldRunRenderPass(ISciChartSurface surface, Size size, out RendererErrorCode errorCode)
        {
            bool shouldRenderPass = size.Width >= 2 && size.Height >= 2;

            // An axis fails the range test only when its visible range is invalid and its
            // AutoRange is Never.
            bool hasValidRanges = !surface.XAxes.Any(axis => !axis.HasValidVisibleRange && axis.AutoRange == AutoRange.Never)
                    && !surface.YAxes.Any(axis => !axis.HasValidVisibleRange && axis.AutoRange == AutoRange.Never);

            bool hasTickProviders = !surface.XAxes.Any(axis => axis.TickProvider == null) && !surface.YAxes.Any(axis => axis.TickProvider == null);
            bool hasRenderableSeries = !this._sciChartSurface.RenderableSeries.IsNullOrEmpty();
            // hasDataSeries is false whenever there are no renderable series, so an empty list
            // reports both messages.
            bool hasDataSeries = hasRenderableSeries && this._sciChartSurface.RenderableSeries.All(series => series.DataSeries != null);

            string reason = string.Empty;
            if (!shouldRenderPass)
                reason += Strings.SurfaceWidthOrHeightIs + Environment.NewLine;
            if (!hasValidRanges)
                reason += Strings.VisibleRangeInvalid + Environment.NewLine;
            if (!hasTickProviders)
                reason += Strings.TickProviderNull + Environment.NewLine;
            if (!hasRenderableSeries)
                reason += Strings.RenderableSeriesEmpty + Environment.NewLine;
            if (!hasDataSeries)
                reason += Strings.DataSeriesNull + Environment.NewLine;

            // A non-blank reason gets one extra trailing newline.
            if (!string.IsNullOrWhiteSpace(reason))
                reason += Environment.NewLine;

            errorCode = new RendererErrorCode(reason);
            return shouldRenderPass && hasValidRanges && hasTickProviders;
        }

        /// <summary>
        /// Validates and draws all X and Y axes, then flushes the render layers
        /// </summary>
        /// <param name="sciChartSurface">The parent chart</param>
        /// <param name="passInfo">Data for this render pass</param>
        /// <param name="renderContext">The render context providing an API to the rendering surface</param>
        internal static void RenderAxes(ISciChartSurface sciChartSurface, RenderPassInfo passInfo, IRenderContext2D renderContext)
        {
            foreach (var xAxis in sciChartSurface.XAxes)
            {
                var axis = xAxis;
                // Each axis is validated just before it draws, and axes get null as render pass
                // data.
                axis.ValidateAxis();
                axis.OnDraw(renderContext, null);
            }

            foreach (var yAxis in sciChartSurface.YAxes)
            {
                var axis = yAxis;
                axis.ValidateAxis();
                axis.OnDraw(renderContext, null);
            }

            // Layers are flushed once, after all axes have drawn.
            renderContext.Layers.Flush();
        }

        /// <summary>
        /// Auto-ranges every X axis and then every Y axis under a surface suspension, then arranges
        /// the surface once that suspension has ended. It returns the arranged size, which
        /// RenderLoop uses as the viewport size. A missing ViewportManager throws
        /// InvalidOperationException before any axis is touched.
        /// </summary>
        internal Size PerformLayoutPass(ISciChartSurface sciChartSurface)
        {
            Size size;
            using (var suspender = sciChartSurface.SuspendUpdates())
            {
                suspender.ResumeTargetOnDispose = false;
                if (sciChartSurface.ViewportManager == null)
                    throw new InvalidOperationException(Strings.RenderManagerIsNull);

                sciChartSurface.XAxes.ForEachDo(axis => UpdateVisibleRanges(axis, sciChartSurface));
                sciChartSurface.YAxes.ForEachDo(axis => UpdateVisibleRanges(axis, sciChartSurface));
            }
            size = sciChartSurface.OnArrangeSciChart();
            return size;
        }

        internal void UpdateVisibleRanges(IAxis axis,
            ISciChartSurface sciChartSurface)
        {
            using (var suspender = axis.SuspendUpdates())
            {
                suspender.ResumeTargetOnDispose = false;
                
                // Auto-ranging happens only when the axis lacks a valid range or still has its
                // default one, and AutoRange is Once or Always. With AutoRange.Never an invalid
                // range is kept, and the second RenderLoop check then reports it.
                bool autoUpdateVisibleRange = (!axis.HasValidVisibleRange || axis.HasDefaultVisibleRange)
                    && (axis.AutoRange == AutoRange.Once || axis.AutoRange == AutoRange.Always);

                if (autoUpdateVisibleRange)
                {
                    var autoRange = sciChartSurface.ViewportManager.CalculateAutoRange(axis);
                    // The range is assigned only if it differs from the current one and the axis
                    // accepts it, so an invalid calculated range leaves the old range in place.
                    if (!autoRange.Equals(axis.VisibleRange))
                    {
                        if (axis.IsValidRange(autoRange))
                        {
                            axis.VisibleRange = autoRange;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Builds the pass data in a fixed order. X ranges come first, then each series' index
        /// range and point series, sliced by those X ranges. Category X axes and Y ranges follow,
        /// since they use the point series. Last comes one coordinate calculator per axis Id, taken
        /// after all ranges are final.
        /// </summary>
        internal static RenderPassInfo GetRenderPassInfo(ISciChartSurface ownerSurface, Size renderSurfaceSize)
        {
            ObservableCollection<IRenderableSeries> renderableSeries = ownerSurface.RenderableSeries;
            // A null series collection counts as zero, which leaves all four arrays empty.
            var count = renderableSeries != null ? renderableSeries.Count : 0;
            RenderPassInfo renderPassInfo = new RenderPassInfo {ViewportSize = renderSurfaceSize};

            // A zero width or height returns a RenderPassInfo with no arrays or calculators, which
            // RenderSeries treats as nothing to draw.
            if (Math.Abs(renderPassInfo.ViewportSize.Width) < double.Epsilon
                || Math.Abs(renderPassInfo.ViewportSize.Height) < double.Epsilon)
            {
                return new RenderPassInfo();
            }

            SciChartDebugLogger.Instance.WriteLine("Performing {0} Render Pass. Size: {1}, {2}", ownerSurface.GetType().Name, renderPassInfo.ViewportSize.Width, renderPassInfo.ViewportSize.Height);
            renderPassInfo.RenderableSeries = new IRenderableSeries[count];
            renderPassInfo.PointSeries = new IPointSeries[count];
            renderPassInfo.DataSeries = new IDataSeries[count];
            renderPassInfo.IndicesRanges = new IndexRange[count];

            var resamplerFactory = ownerSurface.Services.GetService<IPointResamplerFactory>();
            // The resampler factory must be registered as a service, and BuilderInfo.Assert
            // receives the message to use when it is not.
            BuilderInfo.Assert(resamplerFactory, Strings.PointSeriesResamplerServiceNotRegistered);

            // X ranges are settled here, before any series is sliced, because PrepareSeriesData
            // reads each X axis's VisibleRange.
            UpdateVisibleRanges(ownerSurface);

            // Pre-process renderable series
            for (var seriesIndex = 0; seriesIndex < count; seriesIndex++)
            {
                var rendSeries = renderableSeries[seriesIndex];

                IDataSeries rSeriesConvertedDataSeries;
                IndexRange currentYRange;
                IPointSeries currentPointSeries;

                PrepareSeriesData(
                    ownerSurface.XAxes,
                    rendSeries,
                    renderPassInfo,
                    resamplerFactory,
                    out rSeriesConvertedDataSeries,
                    out currentYRange,
                    out currentPointSeries);

                // Slot i of every array refers to the same series, so later steps look up a
                // series' point series and index range by its index.
                renderPassInfo.RenderableSeries[seriesIndex] = renderableSeries[seriesIndex];
                // A stacked data series is stored as its underlying data series, and
                // BeginXAxesRenderPass compares these stored entries by reference.
                renderPassInfo.DataSeries[seriesIndex] = rSeriesConvertedDataSeries is IStackedDataSeries
                    ? ((IStackedDataSeries)rSeriesConvertedDataSeries).UnderlyingDataSeries
                    : rSeriesConvertedDataSeries;
                renderPassInfo.IndicesRanges[seriesIndex] = currentYRange;
                renderPassInfo.PointSeries[seriesIndex] = currentPointSeries;
            }

            BeginXAxesRenderPass(ownerSurface, renderPassInfo);
            UpdateYVisibleRanges(ownerSurface, renderPassInfo);

            renderPassInfo.XCoordinateCalculators = new Dictionary<string, ICoordinateCalculator<double>>();
            renderPassInfo.YCoordinateCalculators = new Dictionary<string, ICoordinateCalculator<double>>();
            // Dictionary.Add throws ArgumentException if two axes in the same collection share an
            // Id.
            ownerSurface.YAxes.ForEachDo(axis => renderPassInfo.YCoordinateCalculators.Add(axis.Id, axis.GetCurrentCoordinateCalculator()));
            ownerSurface.XAxes.ForEachDo(axis => renderPassInfo.XCoordinateCalculators.Add(axis.Id, axis.GetCurrentCoordinateCalculator()));

            return renderPassInfo;
        }

        /// <summary>
        /// Outputs stay null when the series has no DataSeriesForCore. A hidden series keeps its
        /// data series but gets no index range or point series. A visible series whose index range
        /// is undefined gets the range but no point series.
        /// </summary>
        private static void PrepareSeriesData([NotNull] AxisCollection xAxes,
            [NotNull] IRenderableSeries rSeries, RenderPassInfo renderPassInfo,
            [NotNull] IPointResamplerFactory resamplerFactory,
            [CanBeNull] out IDataSeries rSeriesConvertedDataSeries, [CanBeNull] out IndexRange currentYRange,
            [CanBeNull] out IPointSeries currentPointSeries)
        {
            currentYRange = null;
            currentPointSeries = null;

            rSeriesConvertedDataSeries = rSeries.DataSeriesForCore;

            if (rSeriesConvertedDataSeries == null)
            {
                return;
            }

            var xAxis = xAxes.GetAxisById(rSeries.XAxisId, true);
            // The X axis must accept the data series' X type before its visible range is used to
            // slice the data.
            xAxis.AssertDataType(rSeriesConvertedDataSeries.XType);

            var visibleRange = xAxis.VisibleRange;
            var isCategoryAxis = xAxis.IsCategoryAxis;
            if (rSeries.IsVisible)
            {
                currentYRange = rSeriesConvertedDataSeries.GetIndicesRange(visibleRange);
                var displaysDataAsXy = rSeries.DisplaysDataAsXy;

                if (currentYRange.IsDefined)
                {
                    // Resampling targets the viewport width in whole pixels, so a width of 640.7
                    // is cast to 640.
                    currentPointSeries = rSeriesConvertedDataSeries.ToPointSeries(
                        rSeries.ResamplingMode,
                        currentYRange,
                        (int)renderPassInfo.ViewportSize.Width,
                        isCategoryAxis,
                        displaysDataAsXy,
                        visibleRange,
                        resamplerFactory);
                }
            }
        }

        /// <summary>
        /// Applies the viewport manager's new range to each X axis, used only if it differs from
        /// the current range and is valid. Unlike the per-axis overload, nothing here depends on
        /// AutoRange.
        /// </summary>
        internal static void UpdateVisibleRanges(ISciChartSurface sciChartSurface)
        {
            foreach (var axis in sciChartSurface.XAxes)
            {
                using (var suspender = axis.SuspendUpdates())
                {
                    suspender.ResumeTargetOnDispose = false;
                    
                    var newVisibleRange = sciChartSurface.ViewportManager.CalculateNewXAxisRange(axis);

                    if (!newVisibleRange.Equals(axis.VisibleRange))
                    {
                        if (axis.IsValidRange(newVisibleRange))
                        {
                            axis.VisibleRange = newVisibleRange;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts the render pass on each non-null X axis. A category axis receives the point
        /// series of the first visible renderable series bound to it, found by matching that
        /// series' DataSeries reference against the stored data series. Every other axis, and any
        /// category axis without a match, uses the parameterless OnBeginRenderPass.
        /// </summary>
        internal static void BeginXAxesRenderPass(ISciChartSurface sciChartSurface, RenderPassInfo currentRenderPass)
        {
            foreach (var axisIter in sciChartSurface.XAxes)
            {
                var axis = axisIter;
                if (axis == null)
                {
                    continue;
                }

                // seriesIndex stays -1 when the pass has no point series, no visible series uses
                // this axis, or no stored entry matches. The point series handed on can still be
                // null if that series' index range was undefined.
                int seriesIndex = -1;
                if (!currentRenderPass.PointSeries.IsNullOrEmpty())
                {
                    var dataSeries = currentRenderPass.DataSeries;
                    var firstSeries = sciChartSurface.RenderableSeries.FirstOrDefault(series => series.XAxisId == axis.Id && series.IsVisible);
                    if (firstSeries != null)
                    {
                        for (int i = 0; i < dataSeries.Length; i++)
                        {
                            if (currentRenderPass.RenderableSeries[i].IsVisible && dataSeries[i] == firstSeries.DataSeries)
                            {
                                seriesIndex = i;
                                break;
                            }
                        }
                    }
                }

                if (axis.IsCategoryAxis && seriesIndex != -1)
                {
                    ((ICategoryAxis)axis).OnBeginRenderPass(currentRenderPass.PointSeries[seriesIndex]);
                }
                else
                {
                    axis.OnBeginRenderPass();
                }
            }
        }

        /// <summary>
        /// Each Y range comes from CalculateNewYAxisRange given the pass info, which by now holds
        /// the point series. Each Y axis begins its render pass inside the same suspension, after
        /// its range is set.
        /// </summary>
        private static void UpdateYVisibleRanges(ISciChartSurface sciChartSurface, RenderPassInfo currentRenderPass)
        {
            foreach (var axisIter in sciChartSurface.YAxes)
            {
                var axis = axisIter;
                using (var suspender = axis.SuspendUpdates())
                {
                    suspender.ResumeTargetOnDispose = false;
                    var newVisibleRange = sciChartSurface.ViewportManager.CalculateNewYAxisRange(axis, currentRenderPass);
                    if (!newVisibleRange.Equals(axis.VisibleRange))
                    {
                        if (axis.IsValidRange(newVisibleRange))
                        {
                            axis.VisibleRange = newVisibleRange;
                        }
                    }

                    axis.OnBeginRenderPass();
                }
            }
        }

        /// <summary>
        /// Each non-null series has its XAxis and YAxis resolved from its axis Ids before it is
        /// drawn, in two rounds. When the pass has no series arrays, the method returns without
        /// publishing the SciChartRenderedMessage.
        /// </summary>
        internal static void RenderSeries(ISciChartSurface sciChartSurface, RenderPassInfo passInfo, IRenderContext2D renderContext2D)
        {
            if (passInfo.RenderableSeries == null)
                return;

            // Despite its name, this list collects the indices of series whose IsSelected is true,
            // and they are drawn in the second round.
            var notSelectedRenderableSeries = new List<int>();
            for (int i = 0; i < passInfo.RenderableSeries.Length; i++)
            {
                var rSeries = passInfo.RenderableSeries[i];
                if (rSeries != null)
                {
                    rSeries.XAxis = sciChartSurface.XAxes.GetAxisById(rSeries.XAxisId, true);
                    rSeries.YAxis = sciChartSurface.YAxes.GetAxisById(rSeries.YAxisId, true);
                    
                    if (passInfo.RenderableSeries[i].IsSelected)
                    {
                        notSelectedRenderableSeries.Add(i);
                        continue;
                    }

                    RenderUpdateCoordinates(sciChartSurface, passInfo, renderContext2D, i);
                }
            }

            // Do this because we want seletedSerieses to be rendered the last.
            // This will show selectionHandles above visible serieses that are not seleted and are "selectable"
            foreach (var notSelectedRenderableS in notSelectedRenderableSeries)
            {
                RenderUpdateCoordinates(sciChartSurface, passInfo, renderContext2D, notSelectedRenderableS);
            }

            // Subscribers are notified once, after all series have been drawn.
            var eventAggregator = sciChartSurface.Services.GetService<IEventAggregator>();
            eventAggregator.Publish<SciChartRenderedMessage>(new SciChartRenderedMessage(sciChartSurface, renderContext2D));
        }

        /// <summary>
        /// A series is drawn only when calculators exist for both its YAxisId and its XAxisId;
        /// otherwise it is skipped with no error. Its index range and point series are taken from
        /// slot i of the pass arrays, so i must be a valid index into all of them.
        /// </summary>
        private static void RenderUpdateCoordinates(ISciChartSurface sciChartSurface, RenderPassInfo passInfo,
            IRenderContext2D renderContext2D, int i)
        {
            var series = passInfo.RenderableSeries[i];
            ICoordinateCalculator<double> xCoordCalc;
            ICoordinateCalculator<double> yCoordCalc;
            if (passInfo.YCoordinateCalculators.TryGetValue(series.YAxisId, out yCoordCalc))
            {
                if (passInfo.XCoordinateCalculators.TryGetValue(series.XAxisId, out xCoordCalc))
                {
                    var renderPassData = new RenderPassData(passInfo.IndicesRanges[i], xCoordCalc, yCoordCalc, passInfo.PointSeries[i]);
                    series.OnDraw(renderContext2D, renderPassData);
                }
            }
        }

        /// <summary>
        /// Annotations are repositioned from the finished pass info, and a null Annotations
        /// collection is skipped.
        /// </summary>
        internal static void RenderSurfaceCompleted(SciChartSurface sciChartSurface, RenderPassInfo passInfo)
        {
            if (sciChartSurface.Annotations != null)
            {
                sciChartSurface.Annotations.RefreshPositions(passInfo);
            }
        }
    }
}
