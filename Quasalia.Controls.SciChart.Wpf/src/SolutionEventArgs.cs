/*
 * Immutable four-value tuple: the constructor stores x1, x2, y1 and y2 once in readonly fields.
 * The properties, text form, equality and hash all use the four values in that same order, so two
 * instances built from equal values compare equal and hash alike.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
	internal sealed class SolutionEventArgs<T0, T1, T2, T3>
	{
		/// <summary>
		/// Fields are hidden in debugger views, so each value appears once, through its property.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly T0 x1Value;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly T1 x2Value;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly T2 y1Value;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly T3 y2Value;
		[global::System.Diagnostics.DebuggerHidden]
		public SolutionEventArgs(T0 first, T1 second, T2 third, T3 fourth)
		{
			this.x1Value = first;
			x2Value = second;
			y1Value = third;
			y2Value = fourth;
		}
		public T0 x1
		{
			get
			{
				return this.x1Value;
			}
		}
		public T1 x2
		{
			get
			{
				return this.x2Value;
			}
		}
		public T2 y1
		{
			get
			{
				return this.y1Value;
			}
		}
		public T3 y2
		{
			get
			{
				return this.y2Value;
			}
		}
		[global::System.Diagnostics.DebuggerHidden]
		public override string ToString()
		{
			global::System.Text.StringBuilder builder = new global::System.Text.StringBuilder();
			// Output looks like { x1 = 1, x2 = 2, y1 = 3, y2 = 4 }; a null value appends nothing
			// after its label.
			builder.Append("{ x1 = ");
			builder.Append(this.x1Value);
			builder.Append(", x2 = ");
			builder.Append(this.x2Value);
			builder.Append(", y1 = ");
			builder.Append(this.y1Value);
			builder.Append(", y2 = ");
			builder.Append(this.y2Value);
			builder.Append(" }");
			return builder.ToString();
		}
		[global::System.Diagnostics.DebuggerHidden]
		public override bool Equals(object value)
		{
			// The as cast gives null for a null argument or for any other type, including another
			// closed form of this generic, so Equals returns false.
			SolutionEventArgs<T0, T1, T2, T3> other = value as SolutionEventArgs<T0, T1, T2, T3>;
			// Each value is compared with its type's default equality comparer, so two null values
			// count as equal.
			return other != null && global::System.Collections.Generic.EqualityComparer<T0>.Default.Equals(this.x1Value, other.x1Value) && global::System.Collections.Generic.EqualityComparer<T1>.Default.Equals(this.x2Value, other.x2Value) && global::System.Collections.Generic.EqualityComparer<T2>.Default.Equals(this.y1Value, other.y1Value) && global::System.Collections.Generic.EqualityComparer<T3>.Default.Equals(this.y2Value, other.y2Value);
		}
		[global::System.Diagnostics.DebuggerHidden]
		public override int GetHashCode()
		{
			// Starts from a fixed seed and folds in each value as hash = multiplier * hash +
			// valueHash; the order matters, and a null value contributes zero.
			int hash = -590326610;
			hash = unchecked(-1521134295 * -590326610) + global::System.Collections.Generic.EqualityComparer<T0>.Default.GetHashCode(this.x1Value);
			hash = -1521134295 * hash + global::System.Collections.Generic.EqualityComparer<T1>.Default.GetHashCode(this.x2Value);
			hash = -1521134295 * hash + global::System.Collections.Generic.EqualityComparer<T2>.Default.GetHashCode(this.y1Value);
			hash = -1521134295 * hash + global::System.Collections.Generic.EqualityComparer<T3>.Default.GetHashCode(this.y2Value);
			return hash;
		}
	}
}
