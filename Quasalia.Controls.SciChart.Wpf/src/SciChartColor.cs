/*
 * Provides arithmetic for sbyte, short, TimeSpan, uint, ulong and ushort behind the common
 * ComponentEventArgs<T> contract. MethodList keys one shared instance of each class by its type,
 * so generic code can work on values without knowing their type. Each class maps the same named
 * members onto its type: bounds and zero as properties, the larger and smaller of two values,
 * clamping built from those two, arithmetic, conversion to double, and stepping a ref value by
 * one. None of these classes hold fields, so a shared instance carries no state. Integer overflow
 * and narrowing casts wrap in C#'s default unchecked context.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// sbyte operands are promoted to int for arithmetic and the result is cast back to 8 bits.
    /// InsertDeployment(100, 100) computes 200, which becomes -56.
    /// </summary>
    internal sealed class SByteMath : ComponentEventArgs<sbyte>
    {
        public sbyte CopyBuilder
        {
            get
            {
                return -128;
            }
        }

        public sbyte JoinControl
        {
            get
            {
                return 127;
            }
        }

        public sbyte BuildMenuItem
        {
            get
            {
                return 0;
            }
        }

        public sbyte ShowOptions(sbyte x, sbyte y)
        {
            if (x > y)
                return x;
            return y;
        }

        public sbyte ResolveGroup(sbyte x, sbyte y)
        {
            if (x < y)
                return x;
            return y;
        }

        /// <summary>
        /// Clamps x between the smaller and the larger of y and value. For example MinMax(5, 3, 8)
        /// gives 5, MinMax(9, 3, 8) gives 8 and MinMax(2, 3, 8) gives 3.
        /// </summary>
        public sbyte TestSelection(sbyte x, sbyte y, sbyte value)
        {
            // The two bounds may come in either order, because min and max are taken from y and
            // value: TestSelection(5, 8, 3) gives 5, the same as TestSelection(5, 3, 8).
            var min = ResolveGroup(y, value);
            var max = ShowOptions(y, value);

            if (min.CompareTo(x) <= 0)
                return max.CompareTo(x) < 0 ? max : x;

            return min;
        }

        /// <summary>
        /// No sbyte counts as invalid, unlike DoubleMath and SingleMath, where NaN does.
        /// </summary>
        public bool PublishStub(sbyte x)
        {
            return false;
        }

        public sbyte ResolveImage(sbyte x, sbyte y)
        {
            return (sbyte)(x - y);
        }

        public sbyte OpenComponent(sbyte x)
        {
            // Math.Abs throws OverflowException for -128, because +128 does not fit in an sbyte.
            return (sbyte) Math.Abs(x);
        }

        public double AttachXmlFile(sbyte x)
        {
            // Widening to double is exact for every sbyte.
            return x;
        }

        public sbyte AllocateToolbox(sbyte x, sbyte y)
        {
            return (sbyte)(x * y);
        }

        public sbyte AllocateToolbox(sbyte x, double y)
        {
            // The product is computed in double, and the cast truncates toward zero: 7 * 0.5 = 3.5
            // gives 3, and -7 * 0.5 gives -3.
            return (sbyte)(x * y);
        }

        public sbyte InsertDeployment(sbyte x, sbyte y)
        {
            return (sbyte)(x + y);
        }

        public sbyte ExitReference(ref sbyte x)
        {
            // Writes the incremented value back through the ref argument and returns it; 127 wraps
            // to -128.
            return x = (sbyte) (x + 1);
        }

        public sbyte CopyPane(ref sbyte x)
        {
            // Decrements in place like ExitReference increments; -128 wraps to 127.
            return x = (sbyte) (x - 1);
        }
    }

    /// <summary>
    /// Follows the SByteMath pattern for 16 bits: 30000 + 30000 is computed as 60000 in int and
    /// cast back to -5536.
    /// </summary>
    internal sealed class Int16Math : ComponentEventArgs<short>
    {
        public short CopyBuilder
        {
            get
            {
                return -32768;
            }
        }

        public short JoinControl
        {
            get
            {
                return 32767;
            }
        }

        public short BuildMenuItem
        {
            get
            {
                return 0;
            }
        }

        public short ShowOptions(short x, short y)
        {
            if (x > y)
                return x;
            return y;
        }

        public short ResolveGroup(short x, short y)
        {
            if (x < y)
                return x;
            return y;
        }

        public short TestSelection(short x, short y, short value)
        {
            var min = ResolveGroup(y, value);
            var max = ShowOptions(y, value);

            if (min.CompareTo(x) <= 0)
                return max.CompareTo(x) < 0 ? max : x;

            return min;
        }

        public bool PublishStub(short x)
        {
            return false;
        }

        public short ResolveImage(short x, short y)
        {
            return (short)(x - y);
        }

        public short OpenComponent(short x)
        {
            // Math.Abs throws OverflowException for -32768.
            return (short)Math.Abs(x);
        }

        public double AttachXmlFile(short x)
        {
            return x;
        }

        public short AllocateToolbox(short x, short y)
        {
            return (short)(x * y);
        }

        public short AllocateToolbox(short x, double y)
        {
            // The double product is truncated toward zero, so 5 * 1.9 gives 9.
            return (short)(x * y);
        }

        public short InsertDeployment(short x, short y)
        {
            return (short)(x + y);
        }

        public short ExitReference(ref short x)
        {
            return x = (short)(x + 1);
        }

        public short CopyPane(ref short x)
        {
            return x = (short)(x - 1);
        }
    }

    /// <summary>
    /// Works on TimeSpan through its tick count, in 100-nanosecond units. Comparisons use Ticks,
    /// and most arithmetic builds new TimeSpans from tick totals.
    /// </summary>
    internal sealed class TimeSpanMath : ComponentEventArgs<TimeSpan>
    {
        public TimeSpan CopyBuilder
        {
            get
            {
                return TimeSpan.MinValue;
            }
        }

        public TimeSpan JoinControl
        {
            get
            {
                return TimeSpan.MaxValue;
            }
        }

        public TimeSpan BuildMenuItem
        {
            get
            {
                return TimeSpan.Zero;
            }
        }

        public TimeSpan ShowOptions(TimeSpan x, TimeSpan y)
        {
            if (x.Ticks > y.Ticks)
                return x;
            return y;
        }

        public TimeSpan ResolveGroup(TimeSpan x, TimeSpan y)
        {
            if (x.Ticks < y.Ticks)
                return x;
            return y;
        }

        public TimeSpan TestSelection(TimeSpan x, TimeSpan y, TimeSpan value)
        {
            var min = ResolveGroup(y, value);
            var max = ShowOptions(y, value);

            // TimeSpan.CompareTo orders by ticks, which matches the Ticks comparisons in
            // ShowOptions and ResolveGroup.
            if (min.CompareTo(x) <= 0)
                return max.CompareTo(x) < 0 ? max : x;

            return min;
        }

        public bool PublishStub(TimeSpan x)
        {
            return false;
        }

        public TimeSpan ResolveImage(TimeSpan x, TimeSpan y)
        {
            // The TimeSpan subtraction operator throws OverflowException if the difference falls
            // outside the TimeSpan range.
            return x - y;
        }

        public TimeSpan OpenComponent(TimeSpan x)
        {
            // Duration returns the absolute length and throws OverflowException for
            // TimeSpan.MinValue.
            return x.Duration();
        }

        public double AttachXmlFile(TimeSpan x)
        {
            // Returns ticks, not seconds: a one-second TimeSpan gives 10,000,000.
            return x.Ticks;
        }

        public TimeSpan AllocateToolbox(TimeSpan x, TimeSpan y)
        {
            // The result's tick count is the product of the two tick counts: 2 ticks times 3 ticks
            // gives a 6-tick TimeSpan.
            return new TimeSpan(x.Ticks * y.Ticks);
        }

        public TimeSpan AllocateToolbox(TimeSpan x, double y)
        {
            // The long cast truncates the scaled tick count toward zero: 10 ticks * 0.25 = 2.5
            // gives 2 ticks.
            return new TimeSpan((long)(x.Ticks * y));
        }

        public TimeSpan InsertDeployment(TimeSpan x, TimeSpan y)
        {
            return new TimeSpan(x.Ticks + y.Ticks);
        }

        public TimeSpan ExitReference(ref TimeSpan x)
        {
            // Steps by one tick, the smallest TimeSpan unit, not by a second or a day.
            return x = new TimeSpan(x.Ticks + 1);
        }

        public TimeSpan CopyPane(ref TimeSpan x)
        {
            return x = new TimeSpan(x.Ticks - 1);
        }
    }

    /// <summary>
    /// The type is unsigned, so the lowest value is 0 and CopyBuilder and BuildMenuItem both return
    /// zero.
    /// </summary>
    internal sealed class UInt32Math : ComponentEventArgs<uint>
    {
        public uint CopyBuilder
        {
            get
            {
                return 0;
            }
        }

        public uint JoinControl
        {
            get
            {
                return uint.MaxValue;
            }
        }

        public uint BuildMenuItem
        {
            get
            {
                return 0;
            }
        }

        public uint ShowOptions(uint x, uint y)
        {
            if (x > y)
                return x;
            return y;
        }

        public uint ResolveGroup(uint x, uint y)
        {
            if (x < y)
                return x;
            return y;
        }

        public uint TestSelection(uint x, uint y, uint value)
        {
            var min = ResolveGroup(y, value);
            var max = ShowOptions(y, value);

            if (min.CompareTo(x) <= 0)
                return max.CompareTo(x) < 0 ? max : x;

            return min;
        }

        public bool PublishStub(uint x)
        {
            return false;
        }

        public uint ResolveImage(uint x, uint y)
        {
            // uint subtraction wraps below zero: 3 - 5 gives 4294967294.
            return x - y;
        }

        public uint OpenComponent(uint x)
        {
            // An unsigned value is never negative, so its absolute value is the value itself.
            return x;
        }

        public double AttachXmlFile(uint x)
        {
            return x;
        }

        public uint AllocateToolbox(uint x, uint y)
        {
            return x * y;
        }

        public uint AllocateToolbox(uint x, double y)
        {
            // x is converted to double before multiplying, and the cast truncates toward zero: 5 *
            // 0.7 = 3.5 gives 3.
            return (uint)(x * y);
        }

        public uint InsertDeployment(uint x, uint y)
        {
            return x + y;
        }

        public uint ExitReference(ref uint x)
        {
            // uint.MaxValue + 1 wraps to 0.
            return x = x + 1;
        }

        public uint CopyPane(ref uint x)
        {
            // 0 - 1 wraps to uint.MaxValue.
            return x = x - 1;
        }
    }

    /// <summary>
    /// Applies the UInt32Math pattern to 64 bits.
    /// </summary>
    internal sealed class UInt64Math : ComponentEventArgs<ulong>
    {
        public ulong CopyBuilder
        {
            get
            {
                return 0;
            }
        }

        public ulong JoinControl
        {
            get
            {
                return ulong.MaxValue;
            }
        }

        public ulong BuildMenuItem
        {
            get
            {
                return 0;
            }
        }

        public ulong ShowOptions(ulong x, ulong y)
        {
            if (x > y)
                return x;
            return y;
        }

        public ulong ResolveGroup(ulong x, ulong y)
        {
            if (x < y)
                return x;
            return y;
        }

        public ulong TestSelection(ulong x, ulong y, ulong value)
        {
            var min = ResolveGroup(y, value);
            var max = ShowOptions(y, value);

            if (min.CompareTo(x) <= 0)
                return max.CompareTo(x) < 0 ? max : x;

            return min;
        }

        public bool PublishStub(ulong x)
        {
            return false;
        }

        public ulong ResolveImage(ulong x, ulong y)
        {
            // Wraps below zero as in UInt32Math: 3 - 5 gives 18446744073709551614.
            return x - y;
        }

        public ulong OpenComponent(ulong x)
        {
            return x;
        }

        public double AttachXmlFile(ulong x)
        {
            // A double cannot represent every integer above 2^53, so large ulongs are rounded
            // here; ulong.MaxValue becomes 2^64.
            return x;
        }

        public ulong AllocateToolbox(ulong x, ulong y)
        {
            return x * y;
        }

        public ulong AllocateToolbox(ulong x, double y)
        {
            return (ulong)(x * y);
        }

        public ulong InsertDeployment(ulong x, ulong y)
        {
            return x + y;
        }

        public ulong ExitReference(ref ulong x)
        {
            return x = x + 1;
        }

        public ulong CopyPane(ref ulong x)
        {
            return x = x - 1;
        }
    }

    /// <summary>
    /// ushort arithmetic runs in int and is cast back to ushort, so results are taken modulo 65536:
    /// 3 - 5 gives -2, which becomes 65534.
    /// </summary>
    internal sealed class UInt16Math : ComponentEventArgs<ushort>
    {
        public ushort CopyBuilder
        {
            get
            {
                return 0;
            }
        }

        public ushort JoinControl
        {
            get
            {
                return ushort.MaxValue;
            }
        }

        public ushort BuildMenuItem
        {
            get
            {
                return 0;
            }
        }

        public ushort ShowOptions(ushort x, ushort y)
        {
            if (x > y)
                return x;
            return y;
        }

        public ushort ResolveGroup(ushort x, ushort y)
        {
            if (x < y)
                return x;
            return y;
        }

        public ushort TestSelection(ushort x, ushort y, ushort value)
        {
            var min = ResolveGroup(y, value);
            var max = ShowOptions(y, value);

            if (min.CompareTo(x) <= 0)
                return max.CompareTo(x) < 0 ? max : x;

            return min;
        }

        public bool PublishStub(ushort x)
        {
            return false;
        }

        public ushort ResolveImage(ushort x, ushort y)
        {
            return (ushort)(x - y);
        }

        public ushort OpenComponent(ushort x)
        {
            return x;
        }

        public double AttachXmlFile(ushort x)
        {
            return x;
        }

        public ushort AllocateToolbox(ushort x, ushort y)
        {
            // 300 * 300 = 90000 in int, which is cast to 24464.
            return (ushort)(x * y);
        }

        public ushort AllocateToolbox(ushort x, double y)
        {
            return (ushort)(x * y);
        }

        public ushort InsertDeployment(ushort x, ushort y)
        {
            return (ushort)(x + y);
        }

        public ushort ExitReference(ref ushort x)
        {
            // 65535 wraps to 0.
            return x = (ushort)(x + 1);
        }

        public ushort CopyPane(ref ushort x)
        {
            return x = (ushort)(x - 1);
        }
    }
}
