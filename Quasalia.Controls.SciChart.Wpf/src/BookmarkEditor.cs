using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Represents the default operators for the <see cref="T:System.DateTime"/> type.
    /// </summary>
    internal sealed class BookmarkEditor : ComponentEventArgs<DateTime>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public BookmarkEditor() { }

        /// <summary>
        /// Represents the smallest possible value of <see cref="T:System.DateTime"/>.
        /// </summary>
        public DateTime CopyBuilder
        {
            // Both the minimum and the additive identity are DateTime.MinValue, whose Ticks is 0.
            // Adding it through InsertDeployment leaves a value unchanged.
            get { return DateTime.MinValue; }
        }

        /// <summary>
        /// Represents the largest possible value of <see cref="T:System.DateTime"/>.
        /// </summary>
        public DateTime JoinControl
        {
            get { return DateTime.MaxValue; }
        }

        /// <summary>
        /// Represents the additive identity (<see cref="F:System.DateTime.MinValue"/>).
        /// </summary>
        public DateTime BuildMenuItem
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Computes the maximum of two <see cref="T:System.DateTime"/> values.
        /// </summary>
        /// <param name="first">The first value.</param>
        /// <param name="second">The second value.</param>
        /// <returns>The maximum value.</returns>
        public DateTime ShowOptions(DateTime first, DateTime second)
        {
            // Compares Ticks only, so Kind is ignored: local and UTC values with equal ticks tie.
            // On a tie, second is returned.
            if (first.Ticks > second.Ticks)
            {
                return first;
            }
            return second;
        }

        /// <summary>
        /// Computes the minimum of two <see cref="T:System.DateTime"/> values.
        /// </summary>
        /// <param name="first">The first value.</param>
        /// <param name="second">The second value.</param>
        /// <returns>The minimum value.</returns>
        public DateTime ResolveGroup(DateTime first, DateTime second)
        {
            if (first.Ticks < second.Ticks)
            {
                return first;
            }
            return second;
        }

        /// <summary>
        /// Restricts the specified value by clamping the value within a specified range.
        /// </summary>
        /// <param name="value">The value to restrict.</param>
        /// <param name="minValue">The minimum value.</param>
        /// <param name="maxValue">The maximum value.</param>
        /// <returns>The restricted value</returns>
        public DateTime TestSelection(DateTime value, DateTime minValue, DateTime maxValue)
        {
            DateTime min = ResolveGroup(minValue, maxValue);
            DateTime max = ShowOptions(minValue, maxValue);

            // The bounds are reordered as in the other operator classes, so swapped minimum and
            // maximum still clamp.
            if (min.CompareTo(value) > 0)
                return min;

            if (max.CompareTo(value) < 0)
                return max;

            return value;
        }

        /// <summary>
        /// Determines whether a value is negative.
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>Always false.</returns>
        public bool PublishStub(DateTime value)
        {
            // A DateTime cannot hold negative ticks.
            return false;
        }

        /// <summary>
        /// Subtraction of two DateTime values.
        /// </summary>
        /// <param name="first">The first DateTime.</param>
        /// <param name="second">The second DateTime.</param>
        /// <returns>The difference of the values</returns>
        public DateTime ResolveImage(DateTime first, DateTime second)
        {
            // The result holds the tick difference as a DateTime with Kind Unspecified. The
            // constructor throws ArgumentOutOfRangeException when first is earlier than second.
            return new DateTime(first.Ticks - second.Ticks);
        }

        /// <summary>
        /// Gets the absolute value of a DateTime.
        /// </summary>
        /// <param name="value">The DateTime.</param>
        /// <returns>The value itself.</returns>
        public DateTime OpenComponent(DateTime value)
        {
            // Ticks are never negative, so the value comes back unchanged.
            return value;
        }

        /// <summary>
        /// Convert one DateTime into a double.
        /// </summary>
        /// <param name="value">The DateTime.</param>
        /// <returns>The converted value.</returns>
        public double AttachXmlFile(DateTime value)
        {
            // Tick counts for ordinary dates exceed 2^53, so the double is rounded. Between 2^59
            // and 2^60 ticks, representable values are 128 ticks apart.
            return value.Ticks;
        }

        /// <summary>
        /// Multiplies two DateTime values.
        /// </summary>
        /// <param name="first">The first DateTime.</param>
        /// <param name="second">The second DateTime.</param>
        /// <returns>The product of the values.</returns>
        public DateTime AllocateToolbox(DateTime first, DateTime second)
        {
            // Works on raw tick counts. The result must lie within DateTime's tick range, or the
            // constructor throws.
            return new DateTime(first.Ticks * second.Ticks);
        }

        /// <summary>
        /// Multiplies a DateTime value with a double value.
        /// </summary>
        /// <param name="first">The first DateTime.</param>
        /// <param name="second">The second double.</param>
        /// <returns>The multiplication of the values.</returns>
        public DateTime AllocateToolbox(DateTime first, double second)
        {
            // The double product is truncated to whole ticks. For example, 10 ticks * 1.5 gives 15
            // ticks.
            return new DateTime((long)(first.Ticks * second));
        }

        /// <summary>
        /// Add two DateTime values.
        /// </summary>
        /// <param name="first">The first value.</param>
        /// <param name="second">The second value.</param>
        /// <returns>The addition of the values</returns>
        public DateTime InsertDeployment(DateTime first, DateTime second)
        {
            // Tick sum. The constructor throws once it passes MaxValue.Ticks.
            return new DateTime(first.Ticks + second.Ticks);
        }

        /// <summary>
        /// Increments the DateTime value.
        /// </summary>
        /// <param name="value">The DateTime value.</param>
        /// <returns>The incremented value.</returns>
        public DateTime ExitReference(ref DateTime value)
        {
            // Unlike the byte and decimal versions, the ref argument is not updated. Only the
            // returned value moves forward one tick.
            return new DateTime(value.Ticks + 1);
        }

        /// <summary>
        /// Decrements the DateTime value.
        /// </summary>
        /// <param name="value">The DateTime value.</param>
        /// <returns>The decremented value.</returns>
        public DateTime CopyPane(ref DateTime value)
        {
            // The caller's variable is likewise unchanged. Going one tick below MinValue throws.
            return new DateTime(value.Ticks - 1);
        }
    }
}
