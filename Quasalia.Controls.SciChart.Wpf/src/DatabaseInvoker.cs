/*
 * Splits one straight line into drawable segments and yields them through
 * IEnumerator<EmulatorSet>. JoinControl sets up an instance from two points, a viewport size and a
 * dash context. MoveNext then yields either the whole line once or, for a dashed stroke, one
 * segment per dash. For dashes, the line is first clipped to the viewport. The nested
 * PackageStream then walks the dash array to produce distance ranges along the clipped line, and
 * MoveNext turns each range into coordinates by linear interpolation. The dash position is stored
 * on the shared context, so consecutive lines drawn with the same context continue one pattern.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Quasalia.Controls.SciChart.Common.Extensions;
using Quasalia.Controls.SciChart.Rendering.Common;

namespace Quasalia.Controls.SciChart.Wpf
{
	sealed internal class DatabaseInvoker : System.Collections.Generic.IEnumerator<EmulatorSet>, System.IDisposable, System.Collections.IEnumerator
	{
		private bool isDashed;
		private bool isVisible;
		private double dx;
		private double dy;
		private double length;
		private int index;
		private System.Windows.Point start;
		private System.Windows.Point end;
		private EmulatorSet current;
		/// <summary>
		/// Kept for the life of the instance; Initialize rearms it for each new line instead of
		/// allocating a new one.
		/// </summary>
		private DatabaseInvoker.PackageStream dashEnumerator = new DatabaseInvoker.PackageStream();

		internal DatabaseInvoker(System.Windows.Point s, System.Windows.Point d, System.Windows.Size f, Quasalia.Controls.SciChart.Rendering.Common.IDashSplittingContext g)
		{
			JoinControl(s, d, f, g);
		}

		internal DatabaseInvoker()
		{
			index = -1;
		}

		public EmulatorSet Current
		{
			get
			{
				return current;
			}
		}

		object System.Collections.IEnumerator.Current
		{
			get
			{
				return current;
			}
		}

		public void Dispose()
		{
		}

		public bool MoveNext()
		{
			if (isDashed)
			{
				// A zero-length clipped line yields nothing, and the short-circuit leaves the dash
				// context untouched.
				if (length > 0 && dashEnumerator.MoveNext())
				{
					DatabaseInvoker.StreamDictionary segment = dashEnumerator.Current;
					// Each distance is divided by length to get a fraction of the clipped line;
					// e.g. a clipped line from (0,0) to (10,0) with range 6 to 10 gives x1 6 and
					// x2 10.
					double x1 = start.X + segment.From / length * dx;
					double y1 = start.Y + segment.From / length * dy;
					double x2 = start.X + segment.To / length * dx;
					double y2 = start.Y + segment.To / length * dy;
					current = new EmulatorSet(x1, y1, x2, y2);
					return true;
				}
				return false;
			}
			// Undashed lines yield the unclipped end points once; index moves from -1 to 0, so the
			// next call returns false.
			if (index < 0)
			{
				index++;
				current = new EmulatorSet(start.X, start.Y, end.X, end.Y);
				return true;
			}
			return false;
		}

		/// <summary>
		/// The enumeration is single pass; call JoinControl to reuse an instance for another line.
		/// </summary>
		public void Reset()
		{
			throw new System.NotSupportedException();
		}

		internal void JoinControl(System.Windows.Point startPoint, System.Windows.Point endPoint, System.Windows.Size viewportSize, Quasalia.Controls.SciChart.Rendering.Common.IDashSplittingContext context)
		{
			// When the extension check on StrokeDashArray returns false, the stroke is treated as
			// dashed.
			isDashed = !EnumerableExtensions.CopyBuilder<double>((System.Collections.Generic.IEnumerable<double>)context.StrokeDashArray);
			start = startPoint;
			end = endPoint;
			System.Windows.Rect clipRect = new System.Windows.Rect(0d, 0d, viewportSize.Width, viewportSize.Height);
			if (isDashed)
			{
				double x1 = startPoint.X;
				double y1 = startPoint.Y;
				double x2 = endPoint.X;
				double y2 = endPoint.Y;
				// Clips copies of the end points to the viewport rectangle in place. The start
				// field then takes the clipped start, so MoveNext interpolates from it, while end
				// keeps the unclipped value that only the undashed path uses.
				isVisible = Function.BuildMenuItem(clipRect, ref x1, ref y1, ref x2, ref y2);
				dx = x2 - x1;
				dy = y2 - y1;
				start = new System.Windows.Point(x1, y1);
				length = (float)System.Math.Sqrt(dx * dx + dy * dy);
				dashEnumerator.Initialize(length, context);
			}
			else
			{
				isVisible = true;
			}
			// Rearms the single-segment path for the next MoveNext sequence.
			index = -1;
		}

		private sealed class PackageStream : System.Collections.Generic.IEnumerator<DatabaseInvoker.StreamDictionary>, System.Collections.IEnumerator, System.IDisposable
		{
			public double totalLength;
			public Quasalia.Controls.SciChart.Rendering.Common.IDashSplittingContext context;
			private DatabaseInvoker.StreamDictionary current;
			/// <summary>
			/// 0 means not started, 1 means a full dash was just returned and the array item must
			/// advance, 2 means a partial dash ended the line, and -1 means finished or running.
			/// </summary>
			private int state;
			private double position;
			private double remainingLength;
			private double itemLength;
			private double itemPassedLength;
			private double itemLeftLength;
			private bool isDash;
			private double fullSegmentStart;
			private double partialSegmentStart;

			public PackageStream()
			{
				state = 0;
			}

			public DatabaseInvoker.StreamDictionary Current
			{
				get
				{
					return current;
				}
			}

			object System.Collections.IEnumerator.Current
			{
				get
				{
					return current;
				}
			}

			public bool MoveNext()
			{
				bool advance = false;
				switch (state)
				{
					case 0:
						state = -1;
						position = 0d;
						remainingLength = totalLength;
						break;

					case 1:
						state = -1;
						advance = true;
						break;

					case 2:
						state = -1;
						return false;

					default:
						return false;
				}

				while (true)
				{
					if (advance)
					{
						// Moves to the next dash-array item, wrapping to the first after the last,
						// and starts it with nothing consumed.
						context.StrokeDashArrayIndex += 1;
						context.StrokeDashArrayItemPassedLength = 0d;
						if (context.StrokeDashArrayIndex >= context.StrokeDashArray.Length)
						{
							context.StrokeDashArrayIndex = 0;
						}
					}
					itemLength = context.StrokeDashArray[context.StrokeDashArrayIndex];
					itemPassedLength = context.StrokeDashArrayItemPassedLength;
					itemLeftLength = itemLength - itemPassedLength;
					// Even items are dashes and odd items are gaps; gaps consume length but
					// produce no range.
					isDash = context.StrokeDashArrayIndex % 2 == 0;
					// The rest of the current item fits on the line. With array [4,2], length 10
					// and a fresh context, the first call yields 0 to 4. The second call skips the
					// gap from 4 to 6 and yields 6 to 10. The third call ends on the gap with
					// nothing left.
					if (remainingLength >= itemLeftLength)
					{
						fullSegmentStart = position;
						position += itemLeftLength;
						remainingLength -= itemLeftLength;
						if (!isDash)
						{
							advance = true;
							continue;
						}
						current = new DatabaseInvoker.StreamDictionary(fullSegmentStart, position);
						state = 1;
						return true;
					}
					// The line ends inside the current item. The consumed part is added to the
					// context's passed length, so the next line resumes mid-item, and only a dash
					// produces a final range.
					partialSegmentStart = position;
					position += remainingLength;
					context.StrokeDashArrayItemPassedLength += remainingLength;
					if (isDash)
					{
						current = new DatabaseInvoker.StreamDictionary(partialSegmentStart, position);
						state = 2;
						return true;
					}
					// A partial gap ends the sequence with no range.
					return false;
				}
			}

			/// <summary>
			/// Must be called before the first MoveNext; state 0 makes the next call reset position
			/// and remaining length.
			/// </summary>
			public void Initialize(double length, Quasalia.Controls.SciChart.Rendering.Common.IDashSplittingContext dashContext)
			{
				context = dashContext;
				totalLength = length;
				state = 0;
			}

			void System.Collections.IEnumerator.Reset()
			{
				throw new System.NotSupportedException();
			}

			void System.IDisposable.Dispose()
			{
			}
		}

		/// <summary>
		/// Start and end distances of one dash, measured from the clipped start point.
		/// </summary>
		internal struct StreamDictionary
		{
			internal readonly double From;
			internal readonly double To;

			internal StreamDictionary(double x, double y)
			{
				From = x;
				To = y;
			}
		}
	}
}
