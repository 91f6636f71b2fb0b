using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Arithmetic for sbyte values. Results of Subtract, Multiply, Add, Increment and Decrement are
    /// cast back to sbyte, so out-of-range results wrap instead of throwing, e.g. Add(127, 1) gives
    /// -128.
    /// </summary>
    internal sealed class SByteMath : ComponentEventArgs<sbyte>
    {
        public sbyte MinValue
        {
            get
            {
                return -128;
            }
        }

        public sbyte MaxValue
        {
            get
            {
                return 127;
            }
        }

        public sbyte Zero
        {
            get
            {
                return 0;
            }
        }

        public sbyte Max(sbyte x, sbyte y)
        {
            if (x > y)
                return x;
            return y;
        }

        public sbyte Min(sbyte x, sbyte y)
        {
            if (x < y)
                return x;
            return y;
        }

        /// <summary>
        /// If the smaller of y and value is at or below x, the larger of the two is returned,
        /// otherwise the smaller. For example MinMax(5, 3, 8) gives 8 and MinMax(2, 3, 8) gives 3.
        /// </summary>
        public sbyte MinMax(sbyte x, sbyte y, sbyte value)
        {
            var min = Min(y, value);
            var max = Max(y, value);

            if (min.CompareTo(x) <= 0)
                return max;

            return min;
        }

        /// <summary>
        /// Every sbyte is a valid value, so this is always false.
        /// </summary>
        public bool IsInvalid(sbyte x)
        {
            return false;
        }

        public sbyte Subtract(sbyte x, sbyte y)
        {
            return (sbyte)(x - y);
        }

        public sbyte Abs(sbyte x)
        {
            // Math.Abs(-128) throws OverflowException because 128 does not fit in an sbyte.
            return (sbyte) Math.Abs(x);
        }

        public double ToDouble(sbyte x)
        {
            return x;
        }

        public sbyte Multiply(sbyte x, sbyte y)
        {
            return (sbyte)(x * y);
        }

        /// <summary>
        /// The product is computed as a double and then cast, so the fraction is truncated toward
        /// zero, e.g. 7 * 0.5 gives 3.
        /// </summary>
        public sbyte Multiply(sbyte x, double y)
        {
            return (sbyte)(x * y);
        }

        public sbyte Add(sbyte x, sbyte y)
        {
            return (sbyte)(x + y);
        }

        public sbyte Increment(ref sbyte x)
        {
            return x = (sbyte) (x + 1);
        }

        public sbyte Decrement(ref sbyte x)
        {
            return x = (sbyte) (x - 1);
        }
    }

    /// <summary>
    /// Arithmetic for short values. As with sbyte, results are cast back to short and wrap on
    /// overflow, e.g. Add(32767, 1) gives -32768.
    /// </summary>
    internal sealed class Int16Math : ComponentEventArgs<short>
    {
        public short MinValue
        {
            get
            {
                return -32768;
            }
        }

        public short MaxValue
        {
            get
            {
                return 32767;
            }
        }

        public short Zero
        {
            get
            {
                return 0;
            }
        }

        public short Max(short x, short y)
        {
            if (x > y)
                return x;
            return y;
        }

        public short Min(short x, short y)
        {
            if (x < y)
                return x;
            return y;
        }

        public short MinMax(short x, short y, short value)
        {
            var min = Min(y, value);
            var max = Max(y, value);

            if (min.CompareTo(x) <= 0)
                return max;

            return min;
        }

        public bool IsInvalid(short x)
        {
            return false;
        }

        public short Subtract(short x, short y)
        {
            return (short)(x - y);
        }

        public short Abs(short x)
        {
            // Math.Abs(-32768) throws OverflowException.
            return (short)Math.Abs(x);
        }

        public double ToDouble(short x)
        {
            return x;
        }

        public short Multiply(short x, short y)
        {
            return (short)(x * y);
        }

        public short Multiply(short x, double y)
        {
            // Truncates toward zero after the double product, e.g. -7 * 0.5 gives -3.
            return (short)(x * y);
        }

        public short Add(short x, short y)
        {
            return (short)(x + y);
        }

        public short Increment(ref short x)
        {
            return x = (short)(x + 1);
        }

        public short Decrement(ref short x)
        {
            return x = (short)(x - 1);
        }
    }

    /// <summary>
    /// Arithmetic for TimeSpan values, done on their tick counts.
    /// </summary>
    internal sealed class TimeSpanMath : ComponentEventArgs<TimeSpan>
    {
        public TimeSpan MinValue
        {
            get
            {
                return TimeSpan.MinValue;
            }
        }

        public TimeSpan MaxValue
        {
            get
            {
                return TimeSpan.MaxValue;
            }
        }

        public TimeSpan Zero
        {
            get
            {
                return TimeSpan.Zero;
            }
        }

        public TimeSpan Max(TimeSpan x, TimeSpan y)
        {
            if (x.Ticks > y.Ticks)
                return x;
            return y;
        }

        public TimeSpan Min(TimeSpan x, TimeSpan y)
        {
            if (x.Ticks < y.Ticks)
                return x;
            return y;
        }

        public TimeSpan MinMax(TimeSpan x, TimeSpan y, TimeSpan value)
        {
            var min = Min(y, value);
            var max = Max(y, value);

            if (min.CompareTo(x) <= 0)
                return max;

            return min;
        }

        public bool IsInvalid(TimeSpan x)
        {
            return false;
        }

        public TimeSpan Subtract(TimeSpan x, TimeSpan y)
        {
            return x - y;
        }

        /// <summary>
        /// Returns x unchanged, so a negative span stays negative.
        /// </summary>
        public TimeSpan Abs(TimeSpan x)
        {
            return x;
        }

        public double ToDouble(TimeSpan x)
        {
            // The double form of a span is its tick count, not seconds.
            return x.Ticks;
        }

        public TimeSpan Multiply(TimeSpan x, TimeSpan y)
        {
            // Multiplies the raw tick counts, so units are ticks squared. A long overflow wraps
            // silently in unchecked code.
            return new TimeSpan(x.Ticks * y.Ticks);
        }

        public TimeSpan Multiply(TimeSpan x, double y)
        {
            return new TimeSpan((long)(x.Ticks * y));
        }

        public TimeSpan Add(TimeSpan x, TimeSpan y)
        {
            return new TimeSpan(x.Ticks + y.Ticks);
        }

        /// <summary>
        /// Unlike the integer types, x is not written back: the ref argument keeps its value and
        /// only the returned span moves by one tick.
        /// </summary>
        public TimeSpan Increment(ref TimeSpan x)
        {
            return new TimeSpan(x.Ticks + 1);
        }

        public TimeSpan Decrement(ref TimeSpan x)
        {
            return new TimeSpan(x.Ticks - 1);
        }
    }

    /// <summary>
    /// Arithmetic for uint values. Unsigned results wrap around zero, e.g. Subtract(2, 3) gives
    /// uint.MaxValue.
    /// </summary>
    internal sealed class UInt32Math : ComponentEventArgs<uint>
    {
        public uint MinValue
        {
            get
            {
                return 0;
            }
        }

        public uint MaxValue
        {
            get
            {
                return uint.MaxValue;
            }
        }

        public uint Zero
        {
            get
            {
                return 0;
            }
        }

        public uint Max(uint x, uint y)
        {
            if (x > y)
                return x;
            return y;
        }

        public uint Min(uint x, uint y)
        {
            if (x < y)
                return x;
            return y;
        }

        public uint MinMax(uint x, uint y, uint value)
        {
            var min = Min(y, value);
            var max = Max(y, value);

            if (min.CompareTo(x) <= 0)
                return max;

            return min;
        }

        public bool IsInvalid(uint x)
        {
            return false;
        }

        public uint Subtract(uint x, uint y)
        {
            return x - y;
        }

        /// <summary>
        /// Unsigned values are never negative, so Abs returns x unchanged.
        /// </summary>
        public uint Abs(uint x)
        {
            return x;
        }

        public double ToDouble(uint x)
        {
            return x;
        }

        public uint Multiply(uint x, uint y)
        {
            return x * y;
        }

        /// <summary>
        /// x is widened to double for the product, and the result is truncated by the cast.
        /// </summary>
        public uint Multiply(uint x, double y)
        {
            return (uint)(x * y);
        }

        public uint Add(uint x, uint y)
        {
            return x + y;
        }

        public uint Increment(ref uint x)
        {
            return x = x + 1;
        }

        public uint Decrement(ref uint x)
        {
            return x = x - 1;
        }
    }

    /// <summary>
    /// Arithmetic for ulong values. Subtract and Decrement wrap below zero to ulong.MaxValue.
    /// </summary>
    internal sealed class UInt64Math : ComponentEventArgs<ulong>
    {
        public ulong MinValue
        {
            get
            {
                return 0;
            }
        }

        public ulong MaxValue
        {
            get
            {
                return ulong.MaxValue;
            }
        }

        public ulong Zero
        {
            get
            {
                return 0;
            }
        }

        public ulong Max(ulong x, ulong y)
        {
            if (x > y)
                return x;
            return y;
        }

        public ulong Min(ulong x, ulong y)
        {
            if (x < y)
                return x;
            return y;
        }

        public ulong MinMax(ulong x, ulong y, ulong value)
        {
            var min = Min(y, value);
            var max = Max(y, value);

            if (min.CompareTo(x) <= 0)
                return max;

            return min;
        }

        public bool IsInvalid(ulong x)
        {
            return false;
        }

        public ulong Subtract(ulong x, ulong y)
        {
            return x - y;
        }

        public ulong Abs(ulong x)
        {
            return x;
        }

        public double ToDouble(ulong x)
        {
            // Values above 2^53 lose precision when converted to double.
            return x;
        }

        public ulong Multiply(ulong x, ulong y)
        {
            return x * y;
        }

        public ulong Multiply(ulong x, double y)
        {
            return (ulong)(x * y);
        }

        public ulong Add(ulong x, ulong y)
        {
            return x + y;
        }

        public ulong Increment(ref ulong x)
        {
            return x = x + 1;
        }

        public ulong Decrement(ref ulong x)
        {
            return x = x - 1;
        }
    }

    /// <summary>
    /// Arithmetic for ushort values. Int results are cast back, so Subtract(0, 1) gives 65535.
    /// </summary>
    internal sealed class UInt16Math : ComponentEventArgs<ushort>
    {
        public ushort MinValue
        {
            get
            {
                return 0;
            }
        }

        public ushort MaxValue
        {
            get
            {
                return ushort.MaxValue;
            }
        }

        public ushort Zero
        {
            get
            {
                return 0;
            }
        }

        public ushort Max(ushort x, ushort y)
        {
            if (x > y)
                return x;
            return y;
        }

        public ushort Min(ushort x, ushort y)
        {
            if (x < y)
                return x;
            return y;
        }

        public ushort MinMax(ushort x, ushort y, ushort value)
        {
            var min = Min(y, value);
            var max = Max(y, value);

            if (min.CompareTo(x) <= 0)
                return max;

            return min;
        }

        public bool IsInvalid(ushort x)
        {
            return false;
        }

        public ushort Subtract(ushort x, ushort y)
        {
            return (ushort)(x - y);
        }

        public ushort Abs(ushort x)
        {
            return x;
        }

        public double ToDouble(ushort x)
        {
            return x;
        }

        public ushort Multiply(ushort x, ushort y)
        {
            return (ushort)(x * y);
        }

        public ushort Multiply(ushort x, double y)
        {
            return (ushort)(x * y);
        }

        public ushort Add(ushort x, ushort y)
        {
            return (ushort)(x + y);
        }

        public ushort Increment(ref ushort x)
        {
            return x = (ushort)(x + 1);
        }

        public ushort Decrement(ref ushort x)
        {
            return x = (ushort)(x - 1);
        }
    }
}
