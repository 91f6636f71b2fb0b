// ReSharper disable InconsistentNaming

using System;
using System.Collections;
using System.Collections.Generic;
using Quasalia.Controls.SciChart.Numerics;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Fits a least-squares line to the Y values, using each value's index 0, 1, 2, ... as its X.
    /// The fit is computed once in the constructor and then read through Slope, Intercept and
    /// ValueAt.
    /// </summary>
    internal class LinearTrend
    {
        /// <summary>
        /// _a holds the slope and _b the intercept.
        /// </summary>
        private readonly double _b, _a;

        public LinearTrend(IList yValues)
        {
            double meanX = 0;
            double meanY = 0;

            var xValuesLength = yValues.Count;
            for (var i = 0; i < xValuesLength; i++)
            {
                meanX += i;
                meanY += BuilderSettings.ToDouble((IComparable) yValues[i]);
            }
            // mean
            meanX /= yValues.Count;
            // An empty list makes both means 0/0, which is NaN for doubles rather than an
            // exception, so every result of the fit becomes NaN.
            meanY /= yValues.Count;

            // SSxx, SSxy
            double SSxx = 0, SSxy = 0;
            for (var i = 0; i < xValuesLength; i++)
            {
                // SSxx sums the cross products (i - meanX)(y - meanY), and SSxy sums the squared
                // index deviations (i - meanX)^2.
                SSxx += (i - meanX)*(BuilderSettings.ToDouble((IComparable) yValues[i]) - meanY);
                SSxy += Math.Pow(i - meanX, 2);
            }

            // The slope is the cross-product sum over the squared-deviation sum. For Y values {1,
            // 3, 5}: meanX = 1, meanY = 3, SSxx = 2 + 0 + 2 = 4 and SSxy = 1 + 0 + 1 = 2, so the
            // slope is 2. A single value gives 0/0, which is NaN.
            _a = SSxx/SSxy;
            // This must follow the assignment of _a, because Slope reads it. For {1, 3, 5} the
            // intercept is 3 - 2 * 1 = 1.
            _b = meanY - Slope*meanX;
        }

        public double ValueAt(double x)
        {
            // x is an index position and need not be whole. With the {1, 3, 5} fit, ValueAt(3) =
            // 7, one step past the data.
            return _a*x + _b;
        }

        public double Intercept
        {
            get
            {
                return _b;
            }
        }

        public double Slope
        {
            get
            {
                return _a;
            }
        }
    }

    /// <summary>
    /// Arithmetic for double values. Invalid values are those for which DoubleHelper.IsNotANumber
    /// returns true, and Max and Min skip them.
    /// </summary>
    internal sealed class DoubleMath : ComponentEventArgs<double>
    {
        public double JoinControl
        {
            get
            {
                return double.MaxValue;
            }
        }

        public double CopyBuilder
        {
            get
            {
                // double.MinValue is the most negative finite double, not the smallest positive
                // one, so it serves as a lower bound.
                return double.MinValue;
            }
        }

        public double BuildMenuItem
        {
            get
            {
                return 0.0;
            }
        }

        public double ShowOptions(double x, double y)
        {
            // An invalid argument is passed over in favour of the other: ShowOptions(invalid, 2)
            // gives 2. When both arguments are invalid, y is returned.
            if (DoubleHelper.IsNotANumber(x)) return y;

            if (DoubleHelper.IsNotANumber(y))
                return x;

            if (x > y)
            {
                return x;
            }
            return y;
        }

        public double ResolveGroup(double x, double y)
        {
            if (DoubleHelper.IsNotANumber(x)) return y;

            if (DoubleHelper.IsNotANumber(y))
                return x;

            if (x < y)
            {
                return x;
            }
            return y;
        }

        public double TestSelection(double x, double y, double value)
        {
            // ResolveGroup and ShowOptions pass over an invalid bound, so an invalid value
            // collapses the range to y: TestSelection(5, 3, invalid) gives 3.
            var min = ResolveGroup(y, value);
            var max = ShowOptions(y, value);

            // double.CompareTo orders NaN below every number, so a NaN x takes the lower bound:
            // TestSelection(NaN, 3, 8) gives 3.
            if (min.CompareTo(x) <= 0)
                return max.CompareTo(x) < 0 ? max : x;

            return min;
        }

        public bool PublishStub(double x)
        {
            return DoubleHelper.IsNotANumber(x);
        }

        public double ResolveImage(double x, double y)
        {
            return x - y;
        }

        public double OpenComponent(double x)
        {
            return Math.Abs(x);
        }

        public double AttachXmlFile(double x)
        {
            return x;
        }

        public double AllocateToolbox(double x, double y)
        {
            return x*y;
        }

        public double InsertDeployment(double x, double y)
        {
            return x + y;
        }

        public double ExitReference(ref double x)
        {
            // Above 2^53, adding 1 can leave a double unchanged, because adjacent doubles there
            // are more than 1 apart.
            return x = x + 1;
        }

        public double CopyPane(ref double x)
        {
            return x = x - 1;
        }
    }

    /// <summary>
    /// The float counterpart of DoubleMath, except that invalid means NaN only, tested directly by
    /// PublishStub rather than through DoubleHelper.
    /// </summary>
    internal sealed class SingleMath : ComponentEventArgs<float>
    {
        public float JoinControl
        {
            get
            {
                return float.MaxValue;
            }
        }

        public float CopyBuilder
        {
            get
            {
                return float.MinValue;
            }
        }

        public float BuildMenuItem
        {
            get
            {
                return 0.0f;
            }
        }

        public float ShowOptions(float x, float y)
        {
            if (PublishStub(x)) return y;

            if (PublishStub(y))
                return x;

            if (x > y)
            {
                return x;
            }
            return y;
        }

        public float ResolveGroup(float x, float y)
        {
            if (PublishStub(x)) return y;

            if (PublishStub(y))
                return x;

            if (x < y)
            {
                return x;
            }
            return y;
        }

        public float TestSelection(float x, float y, float value)
        {
            var min = ResolveGroup(y, value);
            var max = ShowOptions(y, value);

            if (min.CompareTo(x) <= 0)
                return max.CompareTo(x) < 0 ? max : x;

            return min;
        }

        public bool PublishStub(float x)
        {
            // NaN is the only float not equal to itself, so this returns true for NaN alone;
            // infinities count as valid.
            return !(x == x);
        }

        public float ResolveImage(float x, float y)
        {
            return x - y;
        }

        public float OpenComponent(float x)
        {
            return Math.Abs(x);
        }

        public double AttachXmlFile(float x)
        {
            // Widening is exact, but it exposes float rounding: 0.1f becomes 0.100000001490116...
            return x;
        }

        public float AllocateToolbox(float x, float y)
        {
            return x*y;
        }

        public float AllocateToolbox(float x, double y)
        {
            // The product is computed in double and rounded to float by the cast.
            return (float)(x*y);
        }

        public float InsertDeployment(float x, float y)
        {
            return x + y;
        }

        public float ExitReference(ref float x)
        {
            // Above 2^24, adding 1 may not change a float, because adjacent floats there are 2
            // apart.
            return x = x + 1;
        }

        public float CopyPane(ref float x)
        {
            return x = x - 1;
        }
    }

    /// <summary>
    /// Maps each supported CLR type to a shared arithmetic object, so generic code can fetch
    /// ComponentEventArgs&lt;T&gt; for its T.
    /// </summary>
    internal static class MethodList
    {
        /// <summary>
        /// Static field initializers run in declaration order, so these fields must stay above
        /// _mathByType, whose initializer reads them. Declared below it, they would still be null
        /// when the dictionary is filled.
        /// </summary>
        private static readonly SingleMath _singleMath = new SingleMath();
        private static readonly DoubleMath _doubleMath = new DoubleMath();
        private static readonly Int32Math _int32Math = new Int32Math();
        private static readonly Int64Math _int64Math = new Int64Math();
        private static readonly BookmarkEditor _dateTimeMath = new BookmarkEditor();
        private static readonly TimeSpanMath _timeSpanMath = new TimeSpanMath();
        private static readonly PathCollection _decimalMath = new PathCollection();
        private static readonly UInt16Math _uint16Math = new UInt16Math();
        private static readonly Int16Math _int16Math = new Int16Math();
        private static readonly UInt32Math _uint32Math = new UInt32Math();
        private static readonly UInt64Math _uint64Math = new UInt64Math();
        private static readonly SByteMath _sbyteMath = new SByteMath();
        private static readonly OutlineStream _byteMath = new OutlineStream();

        /// <summary>
        /// Each instance must implement ComponentEventArgs&lt;T&gt; for the type it is keyed by, or
        /// the cast in JoinControl throws InvalidCastException.
        /// </summary>
        private static readonly IDictionary<Type, object> _mathByType = new Dictionary<Type, object>
        { 
            { typeof(double), _doubleMath },
            { typeof(DateTime), _dateTimeMath },
            { typeof(float), _singleMath },
            { typeof(int), _int32Math },
            { typeof(long), _int64Math },
            { typeof(decimal), _decimalMath },
            { typeof(TimeSpan), _timeSpanMath },
            { typeof(short), _int16Math },
            { typeof(ushort), _uint16Math },
            { typeof(sbyte), _sbyteMath },
            { typeof(ulong), _uint64Math },
            { typeof(uint), _uint32Math },
            { typeof(byte), _byteMath },
        };

        /// <summary>
        /// Use this when T must be supported. Lookup is by exact type, so CopyBuilder&lt;int?&gt;()
        /// throws even though int is registered.
        /// </summary>
        internal static ComponentEventArgs<T> CopyBuilder<T>()
        {
            var ops = JoinControl<T>();
            if (ops != null)
                return ops;

            // Unlike JoinControl, an unsupported type is an error here rather than null.
            throw new NotSupportedException("Type: " + typeof(T));
        }

        /// <summary>
        /// Returns null for an unregistered type such as string or Guid; callers that cannot handle
        /// null should use CopyBuilder&lt;T&gt;.
        /// </summary>
        internal static ComponentEventArgs<T> JoinControl<T>()
        {
            var type = typeof(T);
            object result;

            return _mathByType.TryGetValue(type, out result)
                       ? (ComponentEventArgs<T>) result
                       : null;
        }
    }

    /// <summary>
    /// Follows the same pattern as Int16Math, but int arithmetic needs no cast back, so overflow
    /// wraps directly: int.MaxValue + 1 gives int.MinValue.
    /// </summary>
    internal sealed class Int32Math : ComponentEventArgs<int>
    {
        public int JoinControl
        {
            get
            {
                return int.MaxValue;
            }
        }

        public int CopyBuilder
        {
            get
            {
                return int.MinValue;
            }
        }

        public int BuildMenuItem
        {
            get
            {
                return 0;
            }
        }

        public int ShowOptions(int x, int y)
        {
            if (x > y)
                return x;
            return y;
        }

        public int ResolveGroup(int x, int y)
        {
            if (x < y)
                return x;
            return y;
        }

        public int TestSelection(int x, int y, int value)
        {
            var min = ResolveGroup(y, value);
            var max = ShowOptions(y, value);

            if (min.CompareTo(x) <= 0)
                return max.CompareTo(x) < 0 ? max : x;

            return min;
        }

        public bool PublishStub(int x)
        {
            return false;
        }

        public int ResolveImage(int x, int y)
        {
            return x - y;
        }

        public int OpenComponent(int x)
        {
            // Math.Abs throws OverflowException for int.MinValue.
            return Math.Abs(x);
        }

        public double AttachXmlFile(int x)
        {
            return x;
        }

        public int AllocateToolbox(int x, int y)
        {
            return x * y;
        }

        public int AllocateToolbox(int x, double y)
        {
            // The double product is truncated toward zero: 7 * -0.5 = -3.5 gives -3.
            return (int)(x * y);
        }

        public int InsertDeployment(int x, int y)
        {
            return x + y;
        }

        public int ExitReference(ref int x)
        {
            return x = x + 1;
        }

        public int CopyPane(ref int x)
        {
            return x = x - 1;
        }
    }

    /// <summary>
    /// Applies the Int32Math pattern to 64 bits.
    /// </summary>
    internal sealed class Int64Math : ComponentEventArgs<long>
    {
        public long JoinControl
        {
            get
            {
                return long.MaxValue;
            }
        }

        public long CopyBuilder
        {
            get
            {
                return long.MinValue;
            }
        }

        public long BuildMenuItem
        {
            get
            {
                return 0;
            }
        }

        public long ShowOptions(long x, long y)
        {
            if (x > y)
                return x;
            return y;
        }

        public long ResolveGroup(long x, long y)
        {
            if (x < y)
                return x;
            return y;
        }

        public long TestSelection(long x, long y, long value)
        {
            var min = ResolveGroup(y, value);
            var max = ShowOptions(y, value);

            if (min.CompareTo(x) <= 0)
                return max.CompareTo(x) < 0 ? max : x;

            return min;
        }

        public bool PublishStub(long x)
        {
            return false;
        }

        public long ResolveImage(long x, long y)
        {
            return x - y;
        }

        public long OpenComponent(long x)
        {
            // Math.Abs throws OverflowException for long.MinValue.
            return Math.Abs(x);
        }

        public double AttachXmlFile(long x)
        {
            // Longs beyond 2^53 in magnitude may be rounded when converted to double.
            return x;
        }

        public long AllocateToolbox(long x, long y)
        {
            return x * y;
        }

        public long AllocateToolbox(long x, double y)
        {
            return (long)(x * y);
        }

        public long InsertDeployment(long x, long y)
        {
            return x + y;
        }

        public long ExitReference(ref long x)
        {
            return x = x + 1;
        }

        public long CopyPane(ref long x)
        {
            return x = x - 1;
        }
    }

    /// <summary>
    /// CalculateDelta builds a calculator through the overridable GetAxisDeltaCalculator and
    /// returns its AxisDelta. Subclasses change the algorithm only by overriding that factory.
    /// </summary>
    internal abstract class DeltaCalculatorBase : IDeltaCalculator
    {
        /// <summary>
        /// This is the default minor count when CalculateDelta is called directly; callers through
        /// IDeltaCalculator always pass their own count.
        /// </summary>
        private const uint DefaultMinorsPerMajor = 10;

        protected DeltaCalculatorBase()
        {
        }

        public IAxisDelta<double> CalculateDelta(double minValue, double maxValue, int pixelsPerMajor, uint minorsPerMajor = DefaultMinorsPerMajor)
        {
            BuilderInfo.IsValidNumber(minValue);
            BuilderInfo.IsValidNumber(maxValue);
            // A new calculator is created on each call, and only its AxisDelta is kept.
            var result = GetAxisDeltaCalculator(minValue, maxValue, pixelsPerMajor, minorsPerMajor);
            return result.AxisDelta;
        }

        protected virtual CommandStream GetAxisDeltaCalculator(double minValue, double maxValue, int pixelsPerMajor, uint minorsPerMajor)
        {
            return new ProcessSerializer(minValue, maxValue, pixelsPerMajor, minorsPerMajor);
        }

        /// <summary>
        /// The untyped interface entry converts both bounds to double and goes through
        /// CalculateDelta, so an override of GetAxisDeltaCalculator applies here too.
        /// </summary>
        IAxisDelta IDeltaCalculator.GetDeltaFromRange(IComparable minValue, IComparable maxValue, int pixelsPerMajor, uint minorsPerMajor)
        {
            return CalculateDelta(BuilderSettings.ToDouble(minValue), BuilderSettings.ToDouble(maxValue), pixelsPerMajor, minorsPerMajor);
        }
    }

    /// <summary>
    /// Replaces the factory with DoubleAxisDeltaCalculator, which works from powers of ten of the
    /// bounds. Its own _instance field makes its Instance a separate object from
    /// DefaultDeltaCalculator.Instance.
    /// </summary>
    internal class LogarithmicDeltaCalculator : DeltaCalculatorBase
    {
        private static DeltaCalculatorBase _instance;
        protected LogarithmicDeltaCalculator() { }

        // ReSharper disable once InconsistentNaming
        internal static DeltaCalculatorBase Instance
        {
            get { return _instance ?? (_instance = new LogarithmicDeltaCalculator()); }
        }

        protected override CommandStream GetAxisDeltaCalculator(double minValue, double maxValue, int pixelsPerMajor, uint minorsPerMajor)
        {
            return new DoubleAxisDeltaCalculator(minValue, maxValue, pixelsPerMajor, minorsPerMajor);
        }
    }

    /// <summary>
    /// Computes major and minor tick deltas from the decimal orders of magnitude of the range
    /// bounds. All the work happens in the constructor, and the results are read through AxisDelta
    /// and MajorDeltaRange.
    /// </summary>
    internal class DoubleAxisDeltaCalculator : CommandStream
    {
        private readonly int _pixelsPerMajor;
        /// <summary>
        /// The minor count used by this calculator's delta calculation.
        /// </summary>
        private readonly uint _minorsPerMajor;

        /// <summary>
        /// The range runs from the smallest power-of-ten step Calculate considers for the bounds up
        /// to the power of ten at or above max.
        /// </summary>
        private DoubleRange _majorDeltaRange;

        private double _delta;
        private double _minorDelta;

        internal DoubleAxisDeltaCalculator(double minValue, double maxValue, int pixelWidth, uint minorsPerMajor = 10)
        {
            // A width below one pixel is refused, though the deltas below do not use the width.
            if (pixelWidth < 1)
            {
                throw new ArgumentException("Axis width in device units can't be less than 1px");
            }
            _pixelsPerMajor = pixelWidth;
            _minorsPerMajor = minorsPerMajor;

            // Called last, because Calculate reads _minorsPerMajor.
            Calculate(minValue, maxValue);
        }

        public DoubleAxisDelta AxisDelta
        {
            // A new DoubleAxisDelta is built on each read, with the minor delta passed first and
            // the major delta second.
            get { return new DoubleAxisDelta(_minorDelta, _delta); }
        }

        internal DoubleRange MajorDeltaRange
        {
            get { return _majorDeltaRange; }
        }

        private void Calculate(double min, double max)
        {
            // The exponent of max is rounded up and the exponent of |min| rounded down: for min =
            // 1 and max = 1000 they are 3 and 0.
            var maxLog10 = Math.Ceiling(Math.Log10(max));
            var minLog10 = Math.Floor(Math.Log10(Math.Abs(min)));

            // For a negative min the two exponents are added, otherwise subtracted, and the count
            // is at least 1. For min = -100 and max = 1000: 3 + 2 = 5, so minDelta = 1000 / 10^5 =
            // 0.01. For min = 1 and max = 1000 the count is 3, so minDelta = 1. A min of 0 gives a
            // log of -Infinity, an infinite count and a minDelta of 0.
            var numberOfMinorPowerOf10 = Math.Max(Math.Abs(Math.Sign(min) == -1 ? maxLog10 + minLog10 : maxLog10 - minLog10), 1);
            var maxPowerOf10 = Math.Pow(10, maxLog10);
            var minDelta = maxPowerOf10/Math.Pow(10, numberOfMinorPowerOf10);
            _majorDeltaRange = new DoubleRange(minDelta, maxPowerOf10);

            _delta = AutoDelta(minLog10, maxLog10, _minorsPerMajor);
            // The minor delta is the major delta divided by the minor count.
            _minorDelta = _delta/_minorsPerMajor;
        }

        private static double AutoDelta(double min, double max, uint minorsPerMajor)
        {
            // The span between the rounded exponents is divided by the minor count before
            // PackageContext.bnu. A minorsPerMajor of 0 makes that quotient Infinity, or NaN when
            // the span is also 0.
            var ideal = PackageContext.bnu(Math.Abs(max - min)/minorsPerMajor);
            const int log10 = 1;
            // The exponent is held at 1 or more, so unless ideal is NaN the major delta is at
            // least 10, and with 10 minors the minor delta is at least 1.
            return Math.Pow(10, Math.Max(log10, ideal));
        }
    }
}
