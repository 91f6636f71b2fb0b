/*
 * Immutable four-value tuple with members blue, green, red and alpha, fixed by the constructor. It
 * behaves like SolutionEventArgs but uses its own member names in its text form and its own hash
 * seed. The two types never compare equal, even when they hold the same values.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
	internal sealed class EditorFactory<T0, T1, T2, T3>
	{
		/// <summary>
		/// Backing fields are kept out of debugger displays; the properties blue, green, red and
		/// alpha show the values.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly T0 blueValue;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly T1 greenValue;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly T2 redValue;
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		private readonly T3 alphaValue;
		/// <summary>
		/// The constructor's second, third and fourth arguments become green, red and alpha, in
		/// that order.
		/// </summary>
		[global::System.Diagnostics.DebuggerHidden]
		public EditorFactory(T0 first, T1 second, T2 third, T3 fourth)
		{
			this.blueValue = first;
			this.greenValue = second;
			this.redValue = third;
			this.alphaValue = fourth;
		}
		public T0 blue
		{
			get
			{
				return this.blueValue;
			}
		}
		public T1 green
		{
			get
			{
				return this.greenValue;
			}
		}
		public T2 red
		{
			get
			{
				return this.redValue;
			}
		}
		public T3 alpha
		{
			get
			{
				return this.alphaValue;
			}
		}
		[global::System.Diagnostics.DebuggerHidden]
		public override string ToString()
		{
			global::System.Text.StringBuilder builder = new global::System.Text.StringBuilder();
			// Gives text such as { blue = 0, green = 128, red = 255, alpha = 255 }.
			builder.Append("{ blue = ");
			builder.Append(this.blueValue);
			builder.Append(", green = ");
			builder.Append(this.greenValue);
			builder.Append(", red = ");
			builder.Append(this.redValue);
			builder.Append(", alpha = ");
			builder.Append(this.alphaValue);
			builder.Append(" }");
			return builder.ToString();
		}
		[global::System.Diagnostics.DebuggerHidden]
		public override bool Equals(object value)
		{
			// An argument that is null, or not this exact closed generic type, fails the cast and
			// yields false before any value is compared.
			EditorFactory<T0, T1, T2, T3> other = value as EditorFactory<T0, T1, T2, T3>;
			return other != null && global::System.Collections.Generic.EqualityComparer<T0>.Default.Equals(this.blueValue, other.blueValue) && global::System.Collections.Generic.EqualityComparer<T1>.Default.Equals(this.greenValue, other.greenValue) && global::System.Collections.Generic.EqualityComparer<T2>.Default.Equals(this.redValue, other.redValue) && global::System.Collections.Generic.EqualityComparer<T3>.Default.Equals(this.alphaValue, other.alphaValue);
		}
		[global::System.Diagnostics.DebuggerHidden]
		public override int GetHashCode()
		{
			// The hash is the seed folded with each value's default-comparer hash in the order
			// blue, green, red, alpha. Each step multiplies the running total by the same
			// constant, and null values add zero.
			int hash = -1635334894;
			hash = unchecked(-1521134295 * -1635334894) + global::System.Collections.Generic.EqualityComparer<T0>.Default.GetHashCode(this.blueValue);
			hash = -1521134295 * hash + global::System.Collections.Generic.EqualityComparer<T1>.Default.GetHashCode(this.greenValue);
			hash = -1521134295 * hash + global::System.Collections.Generic.EqualityComparer<T2>.Default.GetHashCode(this.redValue);
			hash = -1521134295 * hash + global::System.Collections.Generic.EqualityComparer<T3>.Default.GetHashCode(this.alphaValue);
			return hash;
		}
	}
}
