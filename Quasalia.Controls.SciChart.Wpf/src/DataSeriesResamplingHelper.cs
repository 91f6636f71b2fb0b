/*
 * Thins a range of data points down to a size tied to the viewport width. GroupOptions<TX>.Execute
 * picks a resampler for each ResamplingMode, for X values of type TX and Y values of type long. It
 * falls back to wrapping the unsampled range in a TemplateResolver when ViewReference reports no
 * resampling, or in Auto mode when nothing is known about the data. MenuSettings works on one
 * untyped list. Its SearchOptions decides whether the range holds more than resolution ×
 * viewportWidth points. DeployToolbar then either copies the range as doubles or splits it into
 * equal buckets, each yielding a min/max pair, a minimum, a maximum or a midpoint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quasalia.Controls.SciChart.Helpers;
using Quasalia.Controls.SciChart.Model.DataSeries;
using Quasalia.Controls.SciChart.Model.DataSeries.ResamplerHelpers;
using Quasalia.Controls.SciChart.Numerics;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal partial class GroupOptions<TX> : StreamManager
      where TX : System.IComparable
    {
        public GroupOptions()
        {
        }

        /// <summary>
        /// xColumn must be an IList&lt;TX&gt; and yColumn an IList&lt;long&gt;, or the casts throw
        /// InvalidCastException. The mode checks run in a fixed order and each one returns, so the
        /// first match wins.
        /// </summary>
        public sealed override IPointSeries Execute(ResamplingMode resamplingMode, IndexRange pointRange, int viewportWidth,
                                                bool isFifo, bool isCategoryAxis, IList xColumn, IList yColumn,
                                                bool? dataIsSorted, bool? dataIsEvenlySpaced, bool? dataIsDisplayedAs2d, IRange visibleXRange)
        {
            // Checked before any mode is looked at, so when ViewReference reports false the range
            // comes back unsampled whatever the mode.
            if (!ViewReference(resamplingMode, pointRange, viewportWidth))
            {
                return new TemplateResolver<TX>(pointRange, (IList<TX>)xColumn, (IList<long>)yColumn, isFifo, isCategoryAxis);
            }

            if (resamplingMode == ResamplingMode.Cluster2D)
            {
                return ViewReference<TX, long>((IList<TX>)xColumn, (IList<long>)yColumn, pointRange, viewportWidth,
                                               isCategoryAxis);
            }

            if (resamplingMode == ResamplingMode.MinMaxWithUnevenSpacing)
            {
                return ViewReference<TX, long>((IList<TX>)xColumn, (IList<long>)yColumn, pointRange, viewportWidth,
                                               isCategoryAxis,
                                               visibleXRange);
            }

            // MinMax and Nyquist share the same instance overload and give the same result.
            if (resamplingMode == ResamplingMode.MinMax 
                || resamplingMode == ResamplingMode.Nyquist)
            {
                return this.ViewReference((IList<TX>)xColumn, (IList<long>)yColumn, pointRange, viewportWidth, isCategoryAxis);
            }

            if (resamplingMode == ResamplingMode.Max)
            {
                return this.SelectClient((IList<TX>)xColumn, (IList<long>)yColumn, pointRange, viewportWidth, isCategoryAxis);
            }

            if (resamplingMode == ResamplingMode.Min)
            {
                return this.SearchOptions((IList<TX>)xColumn, (IList<long>)yColumn, pointRange, viewportWidth, isCategoryAxis);
            }

            if (resamplingMode == ResamplingMode.Mid)
            {
                return this.HideDialog((IList<TX>)xColumn, (IList<long>)yColumn, pointRange, viewportWidth, isCategoryAxis);
            }

            // Auto chooses by what is known about the data, in this order: 2D display, then even
            // spacing or a category axis, then sorted data. Each nullable flag counts only when it
            // is true, so null behaves like false.
            if (resamplingMode == ResamplingMode.Auto)
            {
                if (dataIsDisplayedAs2d == true)
                {
                    return ViewReference<TX, long>((IList<TX>)xColumn, (IList<long>)yColumn, pointRange, viewportWidth, isCategoryAxis);
                }
                if (dataIsEvenlySpaced == true || isCategoryAxis)
                {
                    return this.ViewReference((IList<TX>)xColumn, (IList<long>)yColumn, pointRange, viewportWidth, isCategoryAxis);
                }

                if (dataIsSorted == true)
                {
                    return ViewReference<TX, long>((IList<TX>)xColumn, (IList<long>)yColumn, pointRange, viewportWidth, isCategoryAxis,
                                                   visibleXRange);
                }

                // No known property applies, so the range is returned unsampled, as when no
                // resampling is needed.
                return new TemplateResolver<TX>(pointRange, (IList<TX>)xColumn, (IList<long>)yColumn, isFifo, isCategoryAxis);
            }

            // Reached by any mode value not matched above.
            throw new Exception(string.Format("Resampling Mode {0} has not been handled", resamplingMode));
        }
    }
    internal class MenuSettings : AspectInvoker
    {
        private readonly int resolution;
        private ResamplingMode mode;
        internal MenuSettings(int resolution, ResamplingMode resamplingMode)
        {
            // Guard requiring resolution to be at least 2.
            ReferenceQueue.ViewReference((IComparable)resolution, "resolution").IsGreaterThanOrEqualTo((IComparable)2);

            this.resolution = resolution;
            mode = resamplingMode;
        }

        public int ViewReference
        {
            get { return resolution; }
        }

        public ResamplingMode SelectClient
        {
            get { return mode; }
        }

        /// <summary>
        /// True only when the mode is not None and the inclusive range holds more points than
        /// resolution × viewportWidth. Example: resolution 2 and width 500 give a threshold of
        /// 1000, so range 0..1000 (1001 points) is resampled and 0..999 is not.
        /// </summary>
        public bool SearchOptions(IndexRange pointRange, int viewportWidth)
        {
            var gap = pointRange.Max - pointRange.Min + 1;
            var threshold = resolution * viewportWidth;

            return mode != ResamplingMode.None & gap > threshold;
        }

        /// <summary>
        /// Changes the mode on this instance and returns the same object, so every holder of it
        /// sees the new mode.
        /// </summary>
        public AspectInvoker HideDialog(ResamplingMode resamplingMode)
        {
            mode = resamplingMode;
            return this;
        }

        public IList DeployToolbar(IList values, int viewportWidth)
        {
            // Covers the whole list. An empty list gives IndexRange(0, -1), a count of zero.
            return DeployToolbar(values, new IndexRange(0, values.Count - 1), viewportWidth);
        }

        public IList DeployToolbar(IList values, IndexRange pointRange, int viewportWidth)
        {
            if (!SearchOptions(pointRange, viewportWidth))
            {
                var count = pointRange.Max - pointRange.Min + 1;
                if (count == values.Count)
                {
                    return values;
                }

                var result = new double[count];
                var index = pointRange.Min;
                for (var i = 0; i < count; i++)
                {
                    result[i] = Convert.ToDouble(values[index]);
                    index++;
                }

                return result;
            }

            // Matches by name prefix, so MinMaxWithUnevenSpacing also takes the min/max path.
            if (mode.ToString().StartsWith(ResamplingMode.MinMax.ToString()))
            {
                return ResampleMinMax(values, pointRange.Min, pointRange.Max, viewportWidth);
            }
            else if (mode == ResamplingMode.Min)
            {
                return ResampleMin(values, pointRange.Min, pointRange.Max, viewportWidth);
            }
            else if (mode == ResamplingMode.Max)
            {
                return ResampleMax(values, pointRange.Min, pointRange.Max, viewportWidth);
            }
            else if (mode == ResamplingMode.Mid)
            {
            }
            else
            {
                throw new Exception(string.Format("Resampling Mode {0} has not been handled", mode));
            }

            // Mid reaches this call through its empty branch above.
            return ResampleMid(values, pointRange.Min, pointRange.Max, viewportWidth);
        }

        /// <summary>
        /// bucketSize = capacity / (resolution × viewportWidth) in integer division. Because
        /// SearchOptions has passed, capacity exceeds bucketCount and bucketSize is at least 1.
        /// Example: 2005 points, resolution 2, width 500 give bucketCount 1000, bucketSize 2 and
        /// capacityMin 2005. 1002 full buckets fill slots 0..2003, and the one leftover point is
        /// folded into the slot at k.
        /// </summary>
        private IList ResampleMinMax(IList values, int startIndex, int endIndex, int viewportWidth)
        {
            var capacity = endIndex - startIndex + 1;
            var bucketCount = this.resolution * viewportWidth;
            var bucketSize = capacity / bucketCount;
            // At least two slots per full bucket, one for its minimum and one for its maximum.
            var capacityMin = 2 * capacity / bucketSize;

            var resultInMin = new double[capacityMin];
            var min = double.MaxValue;
            var max = double.MinValue;

            var i = startIndex; var j = 0; var k = 0;
            // Last index that completes a full bucket; points after it form a partial bucket
            // handled below.
            var endLimit = endIndex - capacity % bucketSize;
            for (; i <= endLimit; i++)
            {
                var p = BuilderSettings.ToDouble((IComparable)values[i]);

                min = Math.Min(min, p);
                max = Math.Max(max, p);

                // j counts the points in the current bucket. When it reaches bucketSize, the min
                // then the max are appended and the accumulators go back to their extreme starting
                // values.
                if ((j = j + 1) >= bucketSize)
                {
                    resultInMin[k++] = min;
                    resultInMin[k++] = max;

                    min = double.MaxValue;
                    max = double.MinValue;
                    j = 0;
                }
            }

            // Runs only when a remainder exists and the array still has a free slot.
            if (endIndex != endLimit && resultInMin.Length > k)
            {
                for (; i <= endIndex; i++)
                {
                    var p = BuilderSettings.ToDouble((IComparable)values[i]);
                    min = Math.Min(min, p);
                    max = Math.Max(max, p);
                }

                resultInMin[k] = min;
                resultInMin[k] = max;
            }

            return resultInMin;
        }

        /// <summary>
        /// Same bucketing, keeping one maximum per full bucket. Points in a trailing partial bucket
        /// are read but reach no output, because a write happens only when j reaches bucketSize.
        /// Example: 2005 points with bucketSize 2 give capacityMax 1002.
        /// </summary>
        private IList ResampleMax(IList values, int startIndex, int endIndex, int viewportWidth)
        {
            var capacity = endIndex - startIndex + 1;
            var bucketCount = this.resolution * viewportWidth;
            var bucketSize = capacity / bucketCount;
            var capacityMax = capacity / bucketSize;

            var resultInMax = new double[capacityMax];
            var max = double.MinValue;

            var i = startIndex; var j = 0; var k = 0;
            for (; i <= endIndex; i++)
            {
                var p = BuilderSettings.ToDouble((IComparable)values[i]);

                if (p > max)
                {
                    max = p;
                }

                if ((j = j + 1) >= bucketSize)
                {
                    resultInMax[k++] = max;
                    max = double.MinValue;
                    j = 0;
                }
            }

            return resultInMax;
        }

        /// <summary>
        /// Mirror of the maximum pass, using a running minimum that starts at double.MaxValue and
        /// resets after each full bucket.
        /// </summary>
        private IList ResampleMin(IList values, int startIndex, int endIndex, int viewportWidth)
        {
            var gap = endIndex - startIndex + 1;
            var bucketCount = this.resolution * viewportWidth;
            var bucketSize = gap / bucketCount;
            var len = gap / bucketSize;
            var min = new double[len];
            var res = double.MaxValue;
            var idx = startIndex;
            var cnt = 0;
            var pos = 0;

            for (; idx <= endIndex; idx++)
            {
                var val = BuilderSettings.ToDouble((IComparable)values[idx]);

                if (val < res)
                {
                    res = val;
                }

                if ((cnt = cnt + 1) >= bucketSize)
                {
                    min[pos++] = res;
                    res = double.MaxValue;
                    cnt = 0;
                }
            }

            return min;
        }

        /// <summary>
        /// Each full bucket yields the point halfway between its smallest and largest value.
        /// Example: a bucket holding 3, 7 and 9 yields 0.5 × (9 + 3) = 6.
        /// </summary>
        private IList ResampleMid(IList values, int startIndex, int endIndex, int viewportWidth)
        {
            var gap = endIndex - startIndex + 1;
            var bucketCount = this.resolution * viewportWidth;
            var bucketSize = gap / bucketCount;
            var len = gap / bucketSize;
            var mid = new double[len];
            var res = double.MaxValue;
            var mag = double.MinValue;
            var idx = startIndex;
            var cnt = 0; var pos = 0;
            for (; idx <= endIndex; idx++)
            {
                var val = BuilderSettings.ToDouble((IComparable)values[idx]);

                res = Math.Min(res, val);
                mag = Math.Max(mag, val);

                if ((cnt = cnt + 1) >= bucketSize)
                {
                    mid[pos++] = 0.5 * (mag + res);

                    res = double.MaxValue;
                    mag = double.MinValue;
                    cnt = 0;
                }
            }

            return mid;
        }
    }
}
