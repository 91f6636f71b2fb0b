/*
 * Reduces a run of values to about ResamplingFactor times the viewport width by splitting it into
 * equal buckets and keeping each bucket's min, max, min-and-max pair or midpoint. Resample first
 * asks RequiresResampling. When the run is already small enough, it returns the list itself or a
 * double copy of the range. Otherwise it dispatches on the current mode to one of the private
 * bucket methods. The mode can be changed through WithMode, which alters this instance in place,
 * so every holder of it sees the new mode.
 */
using System;
using System.Collections;
using Quasalia.Controls.SciChart.Numerics;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Reduces a plain list of values to a number of points which suits the viewport width
    /// </summary>
    internal class DeviceFactory : PaneTable
    {
        /// <summary>
        /// Points kept per pixel; the resampling threshold is this times the viewport width.
        /// </summary>
        private readonly int _resamplingFactor;
        private ResamplingMode _resamplingMode;

        internal DeviceFactory(int resamplingFactor, ResamplingMode resamplingMode)
        {
            // A factor below 2 is rejected here, before any field is set.
            BuilderInfo.Argument(resamplingFactor, nameof(resamplingFactor)).IsGreaterThanOrEqualTo(2);
            _resamplingFactor = resamplingFactor;
            _resamplingMode = resamplingMode;
        }

        public int ResamplingFactor
        {
            get { return _resamplingFactor; }
        }

        public ResamplingMode ResamplingMode
        {
            get { return _resamplingMode; }
        }

        public bool RequiresResampling(IndexRange pointRange, int viewportWidth)
        {
            // Index ranges are inclusive, so 10..19 counts 10 points.
            var pointCount = pointRange.Max - pointRange.Min + 1;
            var threshold = _resamplingFactor * viewportWidth;
            // Example: factor 2 and width 500 give a threshold of 1000, so 1000 points pass
            // through unchanged and 1001 are resampled; mode None never resamples. A true result
            // means pointCount exceeds the threshold, so each bucket method below gets a
            // bucketSize of at least 1.
            return _resamplingMode != ResamplingMode.None && pointCount > threshold;
        }

        public PaneTable WithMode(ResamplingMode resamplingMode)
        {
            // Changes this instance and returns it for chaining, not a copy.
            _resamplingMode = resamplingMode;
            return this;
        }

        public IList Resample(IList values, int viewportWidth)
        {
            // Treats the whole list as the range; an empty list gives 0..-1, a count of 0, which
            // returns the list itself.
            return Resample(values, new IndexRange(0, values.Count - 1), viewportWidth);
        }

        public IList Resample(IList values, IndexRange pointRange, int viewportWidth)
        {
            if (!RequiresResampling(pointRange, viewportWidth))
            {
                var count = pointRange.Max - pointRange.Min + 1;
                // When the range covers the entire list, the original list is returned as is,
                // without conversion to double.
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

            // Mode names are compared by prefix, so both MinMax and MinMaxWithUnevenSpacing take
            // this path.
            if (_resamplingMode.ToString().StartsWith(ResamplingMode.MinMax.ToString()))
            {
                return ResampleMinMax(values, pointRange.Min, pointRange.Max, viewportWidth);
            }

            if (_resamplingMode == ResamplingMode.Min)
            {
                return ResampleMin(values, pointRange.Min, pointRange.Max, viewportWidth);
            }

            if (_resamplingMode == ResamplingMode.Max)
            {
                return ResampleMax(values, pointRange.Min, pointRange.Max, viewportWidth);
            }

            if (_resamplingMode == ResamplingMode.Mid)
            {
                return ResampleMid(values, pointRange.Min, pointRange.Max, viewportWidth);
            }

            throw new Exception(string.Format("ResamplingMode {0} not supported", _resamplingMode));
        }

        private IList ResampleMinMax(IList values, int startIndex, int endIndex, int viewportWidth)
        {
            var count = endIndex - startIndex + 1;
            var threshold = _resamplingFactor * viewportWidth;
            // Integer division: 1003 points at a threshold of 200 give buckets of 5.
            var bucketSize = count / threshold;
            // Two slots per bucket, for the min and the max; 1000 points in buckets of 5 give 400
            // slots.
            var resultCount = 2 * count / bucketSize;
            var result = new double[resultCount];
            var min = double.MaxValue;
            var max = double.MinValue;
            var i = startIndex;
            var inBucket = 0;
            var resultIndex = 0;
            // Subtracting the remainder marks where the whole buckets end; with no remainder this
            // equals endIndex and the trailing block is skipped.
            var lastBucketEnd = endIndex - count % bucketSize;

            for (; i <= lastBucketEnd; i++)
            {
                var value = BuilderSettings.ToDouble((IComparable)values[i]);
                min = Math.Min(min, value);
                max = Math.Max(max, value);
                if (++inBucket >= bucketSize)
                {
                    // Each bucket writes its min before its max.
                    result[resultIndex++] = min;
                    result[resultIndex++] = max;
                    // Reset to the opposite extremes so the first value of the next bucket
                    // replaces both.
                    min = double.MaxValue;
                    max = double.MinValue;
                    inBucket = 0;
                }
            }

            if (endIndex != lastBucketEnd && result.Length > resultIndex)
            {
                for (; i <= endIndex; i++)
                {
                    var value = BuilderSettings.ToDouble((IComparable)values[i]);
                    min = Math.Min(min, value);
                    max = Math.Max(max, value);
                }
                result[resultIndex] = min;
                result[resultIndex] = max;
            }

            return result;
        }

        private IList ResampleMax(IList values, int startIndex, int endIndex, int viewportWidth)
        {
            var count = endIndex - startIndex + 1;
            var threshold = _resamplingFactor * viewportWidth;
            var bucketSize = count / threshold;
            // One slot per whole bucket: 1003 points in buckets of 5 fill 200 slots, and the last
            // 3 points form a partial bucket that is never written.
            var resultCount = count / bucketSize;
            var result = new double[resultCount];
            var max = double.MinValue;
            var i = startIndex;
            var inBucket = 0;
            var resultIndex = 0;

            for (; i <= endIndex; i++)
            {
                var value = BuilderSettings.ToDouble((IComparable)values[i]);
                if (value > max)
                {
                    max = value;
                }
                if (++inBucket >= bucketSize)
                {
                    result[resultIndex++] = max;
                    // Reset so the first value of the next bucket always wins.
                    max = double.MinValue;
                    inBucket = 0;
                }
            }

            return result;
        }

        private IList ResampleMin(IList values, int startIndex, int endIndex, int viewportWidth)
        {
            var count = endIndex - startIndex + 1;
            var threshold = _resamplingFactor * viewportWidth;
            var bucketSize = count / threshold;
            // Sized as in ResampleMax, so only whole buckets produce a value.
            var resultCount = count / bucketSize;
            var result = new double[resultCount];
            var min = double.MaxValue;
            var i = startIndex;
            var inBucket = 0;
            var resultIndex = 0;

            for (; i <= endIndex; i++)
            {
                var value = BuilderSettings.ToDouble((IComparable)values[i]);
                if (value < min)
                {
                    min = value;
                }
                if (++inBucket >= bucketSize)
                {
                    result[resultIndex++] = min;
                    min = double.MaxValue;
                    inBucket = 0;
                }
            }

            return result;
        }

        private IList ResampleMid(IList values, int startIndex, int endIndex, int viewportWidth)
        {
            var count = endIndex - startIndex + 1;
            var threshold = _resamplingFactor * viewportWidth;
            var bucketSize = count / threshold;
            var resultCount = count / bucketSize;
            var result = new double[resultCount];
            var min = double.MaxValue;
            var max = double.MinValue;
            var i = startIndex;
            var inBucket = 0;
            var resultIndex = 0;

            for (; i <= endIndex; i++)
            {
                var value = BuilderSettings.ToDouble((IComparable)values[i]);
                min = Math.Min(min, value);
                max = Math.Max(max, value);
                if (++inBucket >= bucketSize)
                {
                    // This is the midpoint of the bucket's range, not its mean: values 1, 4, 2
                    // give 2.5.
                    result[resultIndex++] = 0.5 * (max + min);
                    min = double.MaxValue;
                    max = double.MinValue;
                    inBucket = 0;
                }
            }

            return result;
        }
    }
}
