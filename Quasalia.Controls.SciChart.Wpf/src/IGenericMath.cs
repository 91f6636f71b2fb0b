/*
 * Gives generic chart code one arithmetic contract, ActivityStack<T>, implemented for TimeSpan,
 * uint, ulong, ushort, double, float and int, so values can be compared, combined and turned into
 * doubles without knowing their type. Each class is stateless and maps the contract onto its
 * type's own operators. Only the floating-point classes treat NaN specially, skipping it in max
 * and min, while the integer and TimeSpan classes never report a value as NaN.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Works on TimeSpan through its Ticks: max and min compare tick counts, conversion to double
    /// yields the tick count, and the absolute-value member returns the span's duration.
    /// </summary>
    internal sealed class SolutionConverter : ActivityStack<TimeSpan> {
        public TimeSpan ViewReference { get { return TimeSpan.MinValue; } }
        public TimeSpan SelectClient { get { return TimeSpan.MaxValue; } }
        public TimeSpan SearchOptions { get { return TimeSpan.Zero; } }
        public TimeSpan HideDialog(TimeSpan left, TimeSpan right) { return left.Ticks > right.Ticks ? left : right; }
        public TimeSpan DeployToolbar(TimeSpan left, TimeSpan right) { return left.Ticks < right.Ticks ? left : right; }
        /// <summary>
        /// Clamps value between the smaller and the larger of first and second; with 2s and 8s, a
        /// value of 5s stays 5s, 9s gives 8s and 1s gives 2s.
        /// </summary>
        public TimeSpan HideStore(TimeSpan value, TimeSpan first, TimeSpan second) { var min = DeployToolbar(first, second); var max = HideDialog(first, second); return min.CompareTo(value) > 0 ? min : max.CompareTo(value) < 0 ? max : value; }
        public bool EnableStream(TimeSpan value) { return false; }
        public TimeSpan GenerateAssembly(TimeSpan left, TimeSpan right) { return left - right; }
        public TimeSpan CheckGroup(TimeSpan value) { return value.Duration(); }
        public double OpenResource(TimeSpan value) { return value.Ticks; }
        /// <summary>
        /// Multiplies the two tick counts directly, so 2 ticks times 3 ticks gives 6 ticks; the
        /// overload below scales by a double and truncates the product toward zero when casting to
        /// long.
        /// </summary>
        public TimeSpan DeployReference(TimeSpan left, TimeSpan right) { return new TimeSpan(left.Ticks*right.Ticks); }
        public TimeSpan DeployReference(TimeSpan left, double right) { return new TimeSpan((long)(left.Ticks*right)); }
        public TimeSpan PublishPciture(TimeSpan left, TimeSpan right) { return new TimeSpan(left.Ticks + right.Ticks); }
        public TimeSpan DisposeMethod(ref TimeSpan value) { return value = new TimeSpan(value.Ticks + 1); }
        public TimeSpan DisposeCondition(ref TimeSpan value) { return value = new TimeSpan(value.Ticks - 1); }
    }
    /// <summary>
    /// In the uint version the lowest value is zero, so ViewReference and SearchOptions coincide,
    /// and CheckGroup returns its input because no value is negative.
    /// </summary>
    internal sealed class ViewEditor : ActivityStack<uint> {
        public uint ViewReference { get { return 0; } }
        public uint SelectClient { get { return uint.MaxValue; } }
        public uint SearchOptions { get { return 0; } }
        public uint HideDialog(uint left, uint right) { return left > right ? left : right; }
        public uint DeployToolbar(uint left, uint right) { return left < right ? left : right; }
        public uint HideStore(uint value, uint first, uint second) { var min = DeployToolbar(first, second); var max = HideDialog(first, second); return min.CompareTo(value) > 0 ? min : max.CompareTo(value) < 0 ? max : value; }
        public bool EnableStream(uint value) { return false; }
        /// <summary>
        /// In an unchecked context, subtraction below zero wraps, e.g. 2 - 3 gives uint.MaxValue.
        /// </summary>
        public uint GenerateAssembly(uint left, uint right) { return left - right; }
        public uint CheckGroup(uint value) { return value; }
        public double OpenResource(uint value) { return value; }
        public uint DeployReference(uint left, uint right) { return left*right; }
        /// <summary>
        /// Multiplies in double and truncates toward zero, e.g. 7 * 0.5 = 3.5 gives 3.
        /// </summary>
        public uint DeployReference(uint left, double right) { return (uint)(left*right); }
        public uint PublishPciture(uint left, uint right) { return left + right; }
        public uint DisposeMethod(ref uint value) { return ++value; }
        public uint DisposeCondition(ref uint value) { return --value; }
    }
    /// <summary>
    /// Counterpart of the uint class for ulong, with the same wrap-around and truncation rules over
    /// 64 bits.
    /// </summary>
    internal sealed class ClientHelper : ActivityStack<ulong> {
        public ulong ViewReference { get { return 0; } }
        public ulong SelectClient { get { return ulong.MaxValue; } }
        public ulong SearchOptions { get { return 0; } }
        public ulong HideDialog(ulong left, ulong right) { return left > right ? left : right; }
        public ulong DeployToolbar(ulong left, ulong right) { return left < right ? left : right; }
        public ulong HideStore(ulong value, ulong first, ulong second) { var min = DeployToolbar(first, second); var max = HideDialog(first, second); return min.CompareTo(value) > 0 ? min : max.CompareTo(value) < 0 ? max : value; }
        public bool EnableStream(ulong value) { return false; }
        public ulong GenerateAssembly(ulong left, ulong right) { return left - right; }
        public ulong CheckGroup(ulong value) { return value; }
        public double OpenResource(ulong value) { return value; }
        public ulong DeployReference(ulong left, ulong right) { return left*right; }
        public ulong DeployReference(ulong left, double right) { return (ulong)(left*right); }
        public ulong PublishPciture(ulong left, ulong right) { return left + right; }
        public ulong DisposeMethod(ref ulong value) { return ++value; }
        public ulong DisposeCondition(ref ulong value) { return --value; }
    }
    /// <summary>
    /// C# evaluates ushort arithmetic in int, so each result is cast back and, in an unchecked
    /// context, keeps only the low 16 bits; 65535 + 1 gives 0.
    /// </summary>
    internal sealed class ToolbarHelper : ActivityStack<ushort> {
        public ushort ViewReference { get { return 0; } }
        public ushort SelectClient { get { return ushort.MaxValue; } }
        public ushort SearchOptions { get { return 0; } }
        public ushort HideDialog(ushort left, ushort right) { return left > right ? left : right; }
        public ushort DeployToolbar(ushort left, ushort right) { return left < right ? left : right; }
        public ushort HideStore(ushort value, ushort first, ushort second) { var min = DeployToolbar(first, second); var max = HideDialog(first, second); return min.CompareTo(value) > 0 ? min : max.CompareTo(value) < 0 ? max : value; }
        public bool EnableStream(ushort value) { return false; }
        public ushort GenerateAssembly(ushort left, ushort right) { return (ushort) (left - right); }
        public ushort CheckGroup(ushort value) { return value; }
        public double OpenResource(ushort value) { return value; }
        public ushort DeployReference(ushort left, ushort right) { return (ushort) (left*right); }
        public ushort DeployReference(ushort left, double right) { return (ushort) (left*right); }
        public ushort PublishPciture(ushort left, ushort right) { return (ushort)(left + right); }
        public ushort DisposeMethod(ref ushort value) { return ++value; }
        public ushort DisposeCondition(ref ushort value) { return --value; }
    }

    /// <summary>
    /// Max and min for double ignore a NaN operand by returning the other one, so HideDialog(NaN,
    /// 3) is 3, while HideDialog(NaN, NaN) stays NaN.
    /// </summary>
    internal sealed class Template : ActivityStack<double>
    {
        public double SelectClient => double.MaxValue;

        public double ViewReference => double.MinValue;

#pragma warning disable 1591
        public double SearchOptions => 0.0;

        public double HideDialog(double left, double right)
        {
            if (this.EnableStream(left)) return right;
            if (this.EnableStream(right)) return left;
            return left > right ? left : right;
        }

        public double DeployToolbar(double left, double right)
        {
            if (this.EnableStream(left)) return right;
            if (this.EnableStream(right)) return left;
            return left < right ? left : right;
        }

        /// <summary>
        /// If first or second is NaN, both min and max become the other bound, so that bound is
        /// returned; a NaN value compares as smaller than any number in CompareTo, so min is
        /// returned.
        /// </summary>
        public double HideStore(double value, double first, double second)
        {
            var min = DeployToolbar(first, second);
            var max = HideDialog(first, second);

            return min.CompareTo(value) > 0 ? min : max.CompareTo(value) < 0 ? max : value;
        }

#pragma warning restore 1591        

        /// <summary>
        /// HideDialog and DeployToolbar, and through them HideStore, rely on this test to skip
        /// missing values; it delegates to DoubleHelper.IsNotANumber.
        /// </summary>
        public bool EnableStream(double value)
        {
            return DoubleHelper.IsNotANumber(value);
        }

#pragma warning disable 1591

        public double GenerateAssembly(double left, double right)
        {
            return left - right;
        }

        public double CheckGroup(double value)
        {
            return Math.Abs(value);
        }

        public double OpenResource(double value)
        {
            return value;
        }

        /// <summary>
        /// For double, the multiply-by-scalar form has the same signature as this one, so this
        /// single method serves both.
        /// </summary>
        public double DeployReference(double left, double right)
        {
            return left*right;
        }

        public double PublishPciture(double left, double right)
        {
            return left + right;
        }

        public double DisposeMethod(ref double value)
        {
            return ++value;
        }

        public double DisposeCondition(ref double value)
        {
            return --value;
        }

#pragma warning restore 1591
    }

    /// <summary>
    /// This float version skips NaN in max and min just as the double class does, but its NaN test
    /// calls Single.IsNaN directly.
    /// </summary>
    internal sealed class FormSite : ActivityStack<float>
    {
        public float SelectClient => Single.MaxValue;

        public float ViewReference => Single.MinValue;

#pragma warning disable 1591
        public float SearchOptions => 0.0f;

        public float HideDialog(float left, float right)
        {
            if (this.EnableStream(left)) return right;
            if (this.EnableStream(right)) return left;
            return left >right ? left : right;
        }
        private bool IsRealNumber(float value)
        {
            return !float.IsInfinity(value) && !float.IsNaN(value);
        }

        public float DeployToolbar(float left, float right)
        {
            if (this.EnableStream(left)) return right;
            if (this.EnableStream(right)) return left;
            return left < right ? left : right;
        }

        public float HideStore(float value, float first, float second)
        {
            var min = DeployToolbar(first, second);
            var max = HideDialog(first, second);

            return min.CompareTo(value) > 0 ? min : max.CompareTo(value) < 0 ? max : value;
        }

#pragma warning restore 1591

        public bool EnableStream(float value)
        {
            return Single.IsNaN(value);
        }

#pragma warning disable 1591
        public float GenerateAssembly(float left, float right)
        {
            return left - right;
        }

        public float CheckGroup(float value)
        {
            return Math.Abs(value);
        }

        public double OpenResource(float value)
        {
            return value;
        }

        public float DeployReference(float left, float right)
        {
            return left*right;
        }

        public float DeployReference(float left, double right)
        {
            return (float)(left*right);
        }

        public float PublishPciture(float left, float right)
        {
            return left + right;
        }

        public float DisposeMethod(ref float value)
        {
            return ++value;
        }

        public float DisposeCondition(ref float value)
        {
            return --value;
        }

#pragma warning restore 1591
    }

    /// <summary>
    /// In the int version ViewReference is Int32.MinValue, so unlike in the unsigned classes the
    /// lowest value is not zero.
    /// </summary>
    internal sealed class ProjectSet : ActivityStack<int>
    {
        public int SelectClient => Int32.MaxValue;

        public int ViewReference => Int32.MinValue;

#pragma warning disable 1591
        public int SearchOptions => 0;

        public int HideDialog(int left, int right)
        {
            return left > right ? left : right;
        }

        public int DeployToolbar(int left, int right)
        {
            return left < right ? left : right;
        }

        public int HideStore(int value, int first, int second)
        {
            var min = DeployToolbar(first, second);
            var max = HideDialog(first, second);

            return min.CompareTo(value) > 0 ? min : max.CompareTo(value) < 0 ? max : value;
        }

        public bool EnableStream(int value)
        {
            return false;
        }

        public int GenerateAssembly(int left, int right)
        {
            return left - right;
        }

        public int CheckGroup(int value)
        {
            // Math.Abs throws OverflowException for Int32.MinValue, because its magnitude does not
            // fit in an int.
            return Math.Abs(value);
        }

        public double OpenResource(int value)
        {
            return value;
        }

        public int DeployReference(int left, int right)
        {
            // In an unchecked context, an overflowing product wraps; 65536 * 65536 gives 0.
            return left*right;
        }

        public int DeployReference(int left, double right)
        {
            // The product is computed in double and truncated toward zero: 3 * 1.5 = 4.5 gives 4,
            // and -3 * 1.5 gives -4.
            return (int)(left*right);
        }

        public int PublishPciture(int left, int right)
        {
            return left + right;
        }

        public int DisposeMethod(ref int value)
        {
            return ++value;
        }

        public int DisposeCondition(ref int value)
        {
            return --value;
        }

#pragma warning restore 1591
    }
}
