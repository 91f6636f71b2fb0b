using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Represents the default operators for the <see cref="T:System.Byte"/> type.
    /// </summary>
    internal sealed class OutlineStream : ComponentEventArgs<byte>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public OutlineStream() { }

        /// <summary>
        /// Represents the smallest possible value of <see cref="T:System.Byte"/>. This constant is zero.
        /// </summary>
        public byte CopyBuilder
        {
            // For byte the minimum is also the additive identity, so this equals BuildMenuItem.
            get { return 0; }
        }

        /// <summary>
        /// Represents the largest possible value of <see cref="T:System.Byte"/>. This constant is 255.
        /// </summary>
        public byte JoinControl
        {
            get { return 255; }
        }

        /// <summary>
        /// Represents the additive identity (0) of a <see cref="T:System.Byte"/>.
        /// </summary>
        public byte BuildMenuItem
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Computes the maximum of two <see cref="T:System.Byte"/> values.
        /// </summary>
        /// <param name="first">The first value.</param>
        /// <param name="second">The second value.</param>
        /// <returns>The maximum value.</returns>
        public byte ShowOptions(byte first, byte second)
        {
            if (first > second)
            {
                return first;
            }
            return second;
        }

        /// <summary>
        /// Computes the minimum of two <see cref="T:System.Byte"/> values.
        /// </summary>
        /// <param name="first">The first value.</param>
        /// <param name="second">The second value.</param>
        /// <returns>The minimum value.</returns>
        public byte ResolveGroup(byte first, byte second)
        {
            if (first < second)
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
        public byte TestSelection(byte value, byte minValue, byte maxValue)
        {
            // The bounds are reordered, so swapped bounds still clamp. With bounds 250 and 100,
            // value 200 stays 200 and value 20 becomes 100.
            byte min = ResolveGroup(minValue, maxValue);
            byte max = ShowOptions(minValue, maxValue);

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
        public bool PublishStub(byte value)
        {
            // byte is unsigned, so no value is negative.
            return false;
        }

        /// <summary>
        /// Subtraction of two byte values.
        /// </summary>
        /// <param name="first">The first byte.</param>
        /// <param name="second">The second byte.</param>
        /// <returns>The difference of the values</returns>
        public byte ResolveImage(byte first, byte second)
        {
            // The arithmetic runs in int and is cast back, so results wrap modulo 256: 3 - 5 gives
            // 254.
            return (byte)(first - second);
        }

        /// <summary>
        /// Gets the absolute value of a byte.
        /// </summary>
        /// <param name="value">The byte.</param>
        /// <returns>The value itself.</returns>
        public byte OpenComponent(byte value)
        {
            // byte is unsigned, so the absolute value is the value itself.
            return value;
        }

        /// <summary>
        /// Convert one byte into a double.
        /// </summary>
        /// <param name="value">The byte.</param>
        /// <returns>The converted value.</returns>
        public double AttachXmlFile(byte value)
        {
            return value;
        }

        /// <summary>
        /// Multiplies two byte values.
        /// </summary>
        /// <param name="first">The first byte.</param>
        /// <param name="second">The second byte.</param>
        /// <returns>The product of the values.</returns>
        public byte AllocateToolbox(byte first, byte second)
        {
            // The product wraps modulo 256: 16 * 20 = 320 becomes 64.
            return (byte)(first * second);
        }

        /// <summary>
        /// Multiplies a byte value with a double value.
        /// </summary>
        /// <param name="first">The byte</param>
        /// <param name="second">The double</param>
        /// <returns>The multiplication of the values.</returns>
        public byte AllocateToolbox(byte first, double second)
        {
            // The double product is truncated toward zero by the cast. For example, 10 * 2.75 =
            // 27.5 becomes 27.
            return (byte)(first * second);
        }

        /// <summary>
        /// Add two byte values.
        /// </summary>
        /// <param name="first">The first value.</param>
        /// <param name="second">The second value.</param>
        /// <returns>The addition of the values</returns>
        public byte InsertDeployment(byte first, byte second)
        {
            // The sum wraps modulo 256: 200 + 100 gives 44.
            return (byte)(first + second);
        }

        /// <summary>
        /// Increments the byte value.
        /// </summary>
        /// <param name="value">The byte value.</param>
        /// <returns>The incremented value.</returns>
        public byte ExitReference(ref byte value)
        {
            // Updates the caller's variable as well as returning it. 255 wraps to 0.
            return value += 1;
        }

        /// <summary>
        /// Decrements the byte value.
        /// </summary>
        /// <param name="value">The byte value.</param>
        /// <returns>The decremented value.</returns>
        public byte CopyPane(ref byte value)
        {
            // Updates the caller's variable as well as returning it. 0 wraps to 255.
            return value -= 1;
        }
    }
}
