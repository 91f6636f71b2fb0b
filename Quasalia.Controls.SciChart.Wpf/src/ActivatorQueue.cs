/*
 * Defines an abstract drawing target. Subclasses supply the primitive JoinControl overloads and
 * the picture, clip and bounds members. This base class keeps a stack of ActivatorSet transforms
 * and builds text, ellipse, line and rectangle helpers from those primitives. bqy duplicates the
 * top transform, TestSelection(ActivatorSet) replaces it, PublishStub reads it and TestSelection()
 * pops it. The two TestSelection setters keep at most one of a QueueHelper or a SymbolQueue as the
 * source, next to a ComponentFactory.
 */
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
	internal abstract class ActivatorQueue
	{
		private const int MaxChannel = 255;

		public abstract SolutionManager CopyBuilder { get; set; }


		public abstract void JoinControl(MenuProvider item, int index, NodeResolver color);

		public abstract void JoinControl(QueueHelper source, double x, double y, double angle, double scaleX, double scaleY);

		public abstract void JoinControl(SymbolQueue source, double x, double y, double angle, double scaleX, double scaleY);

		public abstract void BuildMenuItem(PcitureService picture);

		public abstract void ShowOptions(DatabaseResolver clip);

		public abstract DatabaseResolver ResolveGroup();
		/// <summary>
		/// The constructor seeds this stack with one entry, and TestSelection() refuses to pop that
		/// last entry, so PublishStub and bqy always have a top to read.
		/// </summary>
		protected System.Collections.Generic.Stack<ActivatorSet> acz = new System.Collections.Generic.Stack<ActivatorSet>();


		public ActivatorQueue()
		{
			// The other constructor chains here, so the stack is seeded before anything else runs.
			this.acz.Push(ActivatorSet.JoinControl());
		}


		protected QueueHelper acw;

		protected SymbolQueue acx;

		protected ConditionService acy;

		protected ComponentFactory ada;

		public ActivatorQueue(QueueHelper source, ComponentFactory factory) : this()
		{
			this.TestSelection(source, factory);
		}


		/// <summary>
		/// Selecting a QueueHelper clears any SymbolQueue, and the SymbolQueue overload does the
		/// reverse.
		/// </summary>
		public void TestSelection(QueueHelper source, ComponentFactory factory)
		{
			this.acw = source;

			this.acx = null;

			this.ada = factory;
		}

		public void TestSelection(SymbolQueue source, ComponentFactory factory)
		{
			this.acw = null;

			this.acx = source;

			this.ada = factory;
		}

		public ActivatorSet TestSelection()
		{
			// Popping the seeded base entry is refused with an exception, which keeps the stack
			// non-empty.
			if (this.acz.Count == 1)
			{
				throw new Exception(PageScope.CopyBuilder(581479));
			}

			ActivatorSet transform = this.acz.Pop();

			return transform;
		}

		public void bqy()
		{
			// The check lets the count reach 1001 at most; a push at 1001 throws instead.
			if (this.acz.Count > 1000)
			{
				throw new Exception(PageScope.CopyBuilder(581584));
			}

			// Pushes a copy of the top, so a later TestSelection(ActivatorSet) change can be
			// dropped again by popping.
			this.acz.Push(this.acz.Peek());
		}

		public ActivatorSet PublishStub()
		{
			return this.acz.Peek();
		}

		public void TestSelection(ActivatorSet transform)
		{
			// Swaps the top entry rather than pushing, so the depth stays the same.
			this.acz.Pop();

			this.acz.Push(transform);
		}

		public ComponentFactory ComponentFactory
		{
			get
			{
				return this.ada;
			}
		}

		public QueueHelper QueueHelper
		{
			get
			{
				return this.acw;
			}
		}

		public SymbolQueue SymbolQueue
		{
			get
			{
				return this.acx;
			}
		}


		public void JoinControl(QueueHelper source, RegistryAttribute position)
		{
			this.JoinControl(source, position.firstFont, position.currentValues);
		}


		public void JoinControl(QueueHelper source, ContextStack position)
		{
			this.JoinControl(source, position.firstFont, position.currentValues);
		}

		public void JoinControl(QueueHelper source, double x, double y)
		{
			// Uses angle 0 and scale 1 on both axes.
			this.JoinControl(source, x, y, 0, 1, 1);
		}


		public void JoinControl(MenuProvider item, NodeResolver[] colors, int[] indices, int count)
		{
			// Pairs colors[i] with indices[i]. Both arrays need at least count entries, and a
			// count of 0 draws nothing.
			for (int index = 0; index < count; index++)
			{
				this.JoinControl(item, indices[index], colors[index]);
			}
		}

		public void JoinControl(MenuProvider item, NodeResolver color)
		{
			this.JoinControl(item, 0, color);
		}

		public void JoinControl(MenuProvider item, double x, double y, NodeResolver color)
		{
			// Applies the offset by wrapping the item in a GroupAttribute built from
			// ActivatorSet.ShowOptions(x, y), so the transform stack is left untouched.
			this.JoinControl(new GroupAttribute(item, (DatabaseEventArgs)ActivatorSet.ShowOptions(x, y)), 0, color);
		}

		public void JoinControl(MenuProvider item, ContextStack position, NodeResolver color)
		{
			this.JoinControl(new GroupAttribute(item, (DatabaseEventArgs)ActivatorSet.ShowOptions(position.firstFont, position.currentValues)), 0, color);
		}

		public void TestSelection(string text, double x, double y, double size = 12d, Dialog alignment = Dialog.firstFont, ControlSettings style = ControlSettings.containerInstance, NodeResolver color = default(NodeResolver), bool immediate = false)
		{
			RegistryConverter label = new RegistryConverter(text, size, new ContextStack(x, y), alignment, style);

			// A color whose PublishStub is 0, such as the default argument, is replaced by
			// NodeResolver.yq.
			if (color.PublishStub == 0)
			{
				color = NodeResolver.yq;
			}

			// With immediate set, the label draws itself on this target through InsertDeployment,
			// and the JoinControl call is skipped.
			if (immediate)
			{
				label.InsertDeployment(this, color);

				return;
			}

			this.JoinControl(label, color);
		}

		public void TestSelection(ContextStack center, double radius, NodeResolver color)
		{
			this.TestSelection(center.firstFont, center.currentValues, radius, color);
		}

		public void TestSelection(double x, double y, double radius, NodeResolver color)
		{
			FunctionManager ellipse = new FunctionManager(x, y, radius, radius, 0, false);

			this.JoinControl(ellipse, color);
		}

		public void TestSelection(ContextStack from, ContextStack to, NodeResolver color)
		{
			this.PublishStub(from.firstFont, from.currentValues, to.firstFont, to.currentValues, color);
		}

		public void PublishStub(double x1, double y1, double x2, double y2, NodeResolver color)
		{
			IconQueue line = new IconQueue();

			// CopyPane and SortAspect are the calls DockingPaneEditor makes for its move and line
			// commands, so this builds a one-segment path that is stroked at thickness 1.
			line.PublishStub();

			line.CopyPane(x1, y1);

			line.SortAspect(x2, y2);

			ConditionService stroke = new ConditionService(line, 1d);

			this.JoinControl(stroke, color);
		}

		public void PublishStub(double left, double top, double right, double bottom, NodeResolver color, double thickness = 1d)
		{
			// Each edge moves half a unit inward, so (10, 10, 20, 20) is stroked as (10.5, 10.5,
			// 19.5, 19.5).
			ConditionTable rectangle = new ConditionTable(left + 0.5, top + 0.5, right - 0.5, bottom - 0.5, 0);

			ConditionService stroke = new ConditionService(rectangle, thickness);

			this.JoinControl(stroke, color);
		}

		public void TestSelection(DatabaseResolver box, NodeResolver color)
		{
			this.PublishStub(box.firstFont, box.currentValues, box.currentId, box.containerInstance, color, 1d);
		}

		public void TestSelection(SelectionConverter box, NodeResolver color)
		{
			this.PublishStub(box.firstFont, box.currentValues, box.currentId, box.containerInstance, color, 1d);
		}

		public void TestSelection(DatabaseResolver box, PcitureService picture)
		{
			this.TestSelection(box.firstFont, box.currentValues, box.currentId, box.containerInstance, picture);
		}

		public void TestSelection(SelectionConverter box, PcitureService picture)
		{
			this.TestSelection(box.firstFont, box.currentValues, box.currentId, box.containerInstance, picture);
		}

		public void TestSelection(double left, double top, double right, double bottom, PcitureService picture)
		{
			// Reversed edges throw ArgumentException. Equal edges pass and give a zero-width or
			// zero-height rectangle.
			if (right < left || bottom < top)
			{
				throw new System.ArgumentException();
			}

			ConditionTable rectangle = new ConditionTable(left, top, right, bottom, 0);

			// The rectangle is passed without the half-unit inset or a stroke, together with the
			// value from picture.JoinControl().
			this.JoinControl(rectangle, picture.JoinControl());
		}
	}
}
