/*
 * Reduces an array slice, or a whole sequence, to one value of type T using an operations object
 * from MethodList.CopyBuilder<T>(). Each array method walks the range from startIndex up to but
 * not including endIndex, first in unrolled blocks and then one element at a time, folding each
 * element into a running result that starts from a seed held by that operations object. Minimum
 * over an array goes through Aggregate, while Maximum and MinMax carry their own copies of the
 * loop.
 */
using System;
using System.Collections.Generic;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static partial class WindowHelper
    {
        /// <summary>
        /// Reduces an IEnumerable to its minimum value
        /// </summary>
        internal static T Minimum<T>(IEnumerable<T> values)
        {
            // Hands the whole fold to CopyBuilder, passing operations.ResolveGroup as the function
            // applied to each pair.
            var operations = MethodList.CopyBuilder<T>();
            return CopyBuilder<T>(values, operations.ResolveGroup);
        }

        /// <summary>
        /// Reduces a part of an array to its maximum value
        /// </summary>
        internal static T Maximum<T>(T[] values, int startIndex, int endIndex)
        {
            var operations = MethodList.CopyBuilder<T>();
            // The fold starts from operations.CopyBuilder rather than from values[startIndex], so
            // when startIndex equals endIndex that seed is returned unchanged.
            var result = operations.CopyBuilder;
            var i = startIndex;
            var count = endIndex;

            // The unrolled path runs in whole blocks of 16 from startIndex, stopping at or below
            // endIndex, so i lands on i7 exactly.
            if (values.Length > 16)
            {
                // Unroll code to speed-up computation
                var i7 = count - (count - i) % 16;
                // For startIndex 3 and endIndex 40, (40 - 3) % 16 is 5, so i7 is 35: two passes
                // cover indices 3 to 34 and the loop below handles 35 to 39.
                while (i != i7)
                {
                    result = operations.ShowOptions(result, values[i++]);
                    result = operations.ShowOptions(result, values[i++]);
                    result = operations.ShowOptions(result, values[i++]);
                    result = operations.ShowOptions(result, values[i++]);
                    result = operations.ShowOptions(result, values[i++]);
                    result = operations.ShowOptions(result, values[i++]);
                    result = operations.ShowOptions(result, values[i++]);
                    result = operations.ShowOptions(result, values[i++]);
                    result = operations.ShowOptions(result, values[i++]);
                    result = operations.ShowOptions(result, values[i++]);
                    result = operations.ShowOptions(result, values[i++]);
                    result = operations.ShowOptions(result, values[i++]);
                    result = operations.ShowOptions(result, values[i++]);
                    result = operations.ShowOptions(result, values[i++]);
                    result = operations.ShowOptions(result, values[i++]);
                    result = operations.ShowOptions(result, values[i++]);
                }
            }
            // Handles the leftover elements. When the array has 16 elements or fewer, it handles
            // the whole range, since the check above tests the whole array's length rather than
            // the slice's.
            while (i != count)
            {
                result = operations.ShowOptions(result, values[i++]);
            }
            return result;
        }

        /// <summary>
        /// Reduces a part of an array to its minimum value
        /// </summary>
        internal static T Minimum<T>(T[] values, int startIndex, int endIndex)
        {
            var operations = MethodList.CopyBuilder<T>();
            // The result is seeded from operations.JoinControl inside Aggregate and each element
            // is folded in with operations.ResolveGroup.
            return Aggregate<T>(values, startIndex, endIndex, operations.ResolveGroup);
        }

        /// <summary>
        /// Reduces a part of an array by applying an accumulator function
        /// </summary>
        internal static T Aggregate<T>(T[] values, int startIndex, int endIndex, Func<T, T, T> accumulator)
        {
            var operations = MethodList.CopyBuilder<T>();
            // The seed is operations.JoinControl whatever accumulator is passed, so the
            // accumulator starts from that value; an empty range returns it as is.
            var result = operations.JoinControl;
            var i = startIndex;
            var count = endIndex;

            if (values.Length > 16)
            {
                // Unroll code to speed-up computation
                var i7 = count - (count - i) % 16;
                while (i != i7)
                {
                    result = accumulator(result, values[i++]);
                    result = accumulator(result, values[i++]);
                    result = accumulator(result, values[i++]);
                    result = accumulator(result, values[i++]);
                    result = accumulator(result, values[i++]);
                    result = accumulator(result, values[i++]);
                    result = accumulator(result, values[i++]);
                    result = accumulator(result, values[i++]);
                    result = accumulator(result, values[i++]);
                    result = accumulator(result, values[i++]);
                    result = accumulator(result, values[i++]);
                    result = accumulator(result, values[i++]);
                    result = accumulator(result, values[i++]);
                    result = accumulator(result, values[i++]);
                    result = accumulator(result, values[i++]);
                    result = accumulator(result, values[i++]);
                }
            }
            while (i != count)
            {
                result = accumulator(result, values[i++]);
            }
            return result;
        }

        /// <summary>
        /// Finds the minimum and maximum values in a part of an array
        /// </summary>
        internal static void MinMax<T>(T[] values, int startIndex, int endIndex, out T min, out T max)
        {
            T tmp;
            var operations = MethodList.CopyBuilder<T>();
            // Both outputs get their seeds before any element is read, so they are assigned even
            // when the range is empty.
            max = operations.CopyBuilder;
            min = operations.JoinControl;
            var i = startIndex;
            var count = endIndex;

            if (values.Length > 8)
            {
                // Unroll code to speed-up computation
                var i7 = count - (count - i) % 8;
                // Blocks here are 8 wide. A pass reads values[i] and then values[++i] seven times,
                // and the closing i++ steps past the eighth element. For startIndex 0 and endIndex
                // 20, i7 is 16, giving two passes and leaving four elements for the loop below.
                while (i != i7)
                {
                    tmp = values[i];
                    max = operations.ShowOptions(max, tmp);
                    min = operations.ResolveGroup(min, tmp);
                    tmp = values[++i];
                    max = operations.ShowOptions(max, tmp);
                    min = operations.ResolveGroup(min, tmp);
                    tmp = values[++i];
                    max = operations.ShowOptions(max, tmp);
                    min = operations.ResolveGroup(min, tmp);
                    tmp = values[++i];
                    max = operations.ShowOptions(max, tmp);
                    min = operations.ResolveGroup(min, tmp);
                    tmp = values[++i];
                    max = operations.ShowOptions(max, tmp);
                    min = operations.ResolveGroup(min, tmp);
                    tmp = values[++i];
                    max = operations.ShowOptions(max, tmp);
                    min = operations.ResolveGroup(min, tmp);
                    tmp = values[++i];
                    max = operations.ShowOptions(max, tmp);
                    min = operations.ResolveGroup(min, tmp);
                    tmp = values[++i];
                    max = operations.ShowOptions(max, tmp);
                    min = operations.ResolveGroup(min, tmp);
                    i++;
                }
            }
            while (i != count)
            {
                // Each element is folded into max with ShowOptions and into min with ResolveGroup,
                // so both results come from a single pass over the range.
                tmp = values[i++];
                max = operations.ShowOptions(max, tmp);
                min = operations.ResolveGroup(min, tmp);
            }
        }
    }
}
