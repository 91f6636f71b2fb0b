/*
 * Immutable four-value tuple with members x, y, z and w, set only by the constructor. Text,
 * equality and hash all walk the four values in that order. It shares its layout with the other
 * tuples here but keeps its own seed and names.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
	internal sealed class PackageInfo<T0, T1, T2, T3>
	{
		/// <summary>
		/// Hidden from debugger views; inspect the values through x, y, z and w.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly T0 xValue;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly T1 yValue;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly T2 zValue;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly T3 wValue;
		[global::System.Diagnostics.DebuggerHidden]
		public PackageInfo(T0 first, T1 second, T2 third, T3 fourth)
		{
			this.xValue = first;
			this.yValue = second;
			this.zValue = third;
			this.wValue = fourth;
		}
		public T0 x
		{
			get
			{
				return this.xValue;
			}
		}
		public T1 y
		{
			get
			{
				return this.yValue;
			}
		}
		public T2 z
		{
			get
			{
				return this.zValue;
			}
		}
		public T3 w
		{
			get
			{
				return this.wValue;
			}
		}
		[global::System.Diagnostics.DebuggerHidden]
		public override string ToString()
		{
			global::System.Text.StringBuilder builder = new global::System.Text.StringBuilder();
			// For those values the text form is { x = 1, y = 2, z = 3, w = 4 }.
			builder.Append("{ x = ");
			builder.Append(this.xValue);
			builder.Append(", y = ");
			builder.Append(this.yValue);
			builder.Append(", z = ");
			builder.Append(this.zValue);
			builder.Append(", w = ");
			builder.Append(this.wValue);
			builder.Append(" }");
			return builder.ToString();
		}
		[global::System.Diagnostics.DebuggerHidden]
		public override bool Equals(object value)
		{
			// Value equality: the other object must be this exact closed type, and each pair of
			// values must match under the default comparer for its type parameter.
			PackageInfo<T0, T1, T2, T3> other = value as PackageInfo<T0, T1, T2, T3>;
			return other != null && global::System.Collections.Generic.EqualityComparer<T0>.Default.Equals(this.xValue, other.xValue) && global::System.Collections.Generic.EqualityComparer<T1>.Default.Equals(this.yValue, other.yValue) && global::System.Collections.Generic.EqualityComparer<T2>.Default.Equals(this.zValue, other.zValue) && global::System.Collections.Generic.EqualityComparer<T3>.Default.Equals(this.wValue, other.wValue);
		}
		[global::System.Diagnostics.DebuggerHidden]
		public override int GetHashCode()
		{
			// Seeds with a fixed constant, then for each value multiplies the running hash by a
			// second constant and adds that value's hash, so equal tuples always hash alike.
			int hash = -1744367525;
			hash = unchecked(-1521134295 * -1744367525) + global::System.Collections.Generic.EqualityComparer<T0>.Default.GetHashCode(this.xValue);
			hash = -1521134295 * hash + global::System.Collections.Generic.EqualityComparer<T1>.Default.GetHashCode(this.yValue);
			hash = -1521134295 * hash + global::System.Collections.Generic.EqualityComparer<T2>.Default.GetHashCode(this.zValue);
			hash = -1521134295 * hash + global::System.Collections.Generic.EqualityComparer<T3>.Default.GetHashCode(this.wValue);
			return hash;
		}
	}
}
