/*
 * Adapts chart drawing calls to the shared Direct3D 10 resources in PathSet.Instance. The
 * constructor binds the render target's views and claims the six shared drawers. Each 2D draw
 * method then goes through SwitchDrawer, which flushes the active drawer's batch whenever a
 * different drawer is needed (or, for ellipses, a different pen), so primitives reach the target
 * in call order. The 3D methods load camera matrices into the PathSet stacks and pass geometry to
 * drawer3D. Dispose flushes every drawer, then releases the target and the resources queued by
 * DisposeResourceAfterDraw.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Quasalia.Controls.SciChart.Rendering.Common;
using Quasalia.Controls.ValvoLor.Context.D3D10;
using Quasalia.Controls.ValvoLor.Rendering;
using SharpDX;
using Point = System.Windows.Point;
using Color = System.Windows.Media.Color;
using Matrix = SharpDX.Matrix;
namespace Quasalia.Controls.ValvoLor.Wpf
{
	/// <summary>
	/// Render context that sends each 2D and 3D draw call to one of the drawers owned by the shared
	/// PathSet.Instance. It holds no device of its own, only the render target it binds when constructed.
	/// </summary>
	internal class AssemblyInvoker : RenderContextBase, IRenderContext3D, IRenderContext2D, IDisposable
	{
		/// <summary>
		/// Set once in the constructor from the target's pixel size; nothing in this class changes
		/// it afterwards.
		/// </summary>
		private Size viewportSize;

		private readonly RegistryType renderTarget;

		/// <summary>
		/// Filled by DisposeResourceAfterDraw and disposed in Dispose, after all drawers have been
		/// flushed.
		/// </summary>
		private readonly List<IDisposable> disposeAfterDraw = new List<IDisposable>();

		private readonly long contextId;

		private readonly RenderOperationLayers layers = new RenderOperationLayers();

		private DialogInvoker lineDrawer;

		private ServerSettings fillDrawer;

		private TemplateScope spriteDrawer;

		private TextFileTree ellipseDrawer;

		private ProjectFactory pixelDrawer;

		private TextFileList drawer3D;

		/// <summary>
		/// Also the flush order used by Dispose: sprite, fill, line, ellipse, pixel, 3D.
		/// </summary>
		private List<ActivatorManager> drawers = new List<ActivatorManager>();

		/// <summary>
		/// Drawer whose batch is currently open; null until the first 2D draw call.
		/// </summary>
		private ActivatorManager currentDrawer;

		/// <summary>
		/// Compared by reference in the pen-aware SwitchDrawer, so two separate pen objects with
		/// identical settings still force a flush.
		/// </summary>
		private IPen2D currentPen;

		private ICamera currentCamera;

		/// <summary>
		/// While true, the one-argument SwitchDrawer does nothing, so currentDrawer keeps its value
		/// and no flush happens between different drawers.
		/// </summary>
		private bool cachingEnabled;

		/// <summary>
		/// PathSet.Instance must already exist. This binds the target's color and depth views, clears
		/// them, and sets the viewport to the full target size.
		/// </summary>
		public AssemblyInvoker(RegistryType renderTarget, long contextId)
		{
			this.contextId = contextId;
			this.renderTarget = renderTarget;
			int width = this.renderTarget.TargetWidth;
			int height = this.renderTarget.TargetHeight;
			viewportSize = new Size(width, height);
			// The color view is bound before the depth view because the depth overload rebinds
			// both using the stored color view, and the clear that follows uses both stored views.
			PathSet.Instance.CopyBuilder(this.renderTarget.ColorTargetView);
			PathSet.Instance.CopyBuilder(this.renderTarget.DepthStencilView);
			PathSet.Instance.CopyBuilder(this.renderTarget.ClearColor);
			PathSet.Instance.ShowOptions(0, 0, width, height);
			lineDrawer = PathSet.Instance.dg;
			fillDrawer = PathSet.Instance.di;
			spriteDrawer = PathSet.Instance.dh;
			ellipseDrawer = PathSet.Instance.dj;
			pixelDrawer = PathSet.Instance.dk;
			drawer3D = PathSet.Instance.dl;
			// Every context gets the same drawer instances from PathSet.Instance. Each drawer's owner is
			// set to this context, and a new batch is started.
			drawers.Clear();
			drawers.Add(spriteDrawer);
			drawers.Add(fillDrawer);
			drawers.Add(lineDrawer);
			drawers.Add(ellipseDrawer);
			drawers.Add(pixelDrawer);
			drawers.Add(drawer3D);
			using (List<ActivatorManager>.Enumerator enumerator = drawers.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					ActivatorManager current = enumerator.Current;
					current.em = this;
					current.ResolveGroup();
				}
			}
		}

		private void LogMessage(string message, params object[] args)
		{
		}

		public virtual void SetPrimitvesCachingEnabled(bool bEnabled)
		{
			// Whatever the new value, an open batch is flushed first (ResolveImage then
			// ResolveGroup), so primitives queued under the old mode are drawn before any queued
			// under the new one.
			cachingEnabled = bEnabled;
			if (currentDrawer != null)
			{
				currentDrawer.ResolveImage();
				currentDrawer.ResolveGroup();
			}
		}

		private void SwitchDrawer(ActivatorManager drawer)
		{
			// Example: FillRectangle then DrawLine flushes the fill batch and makes lineDrawer
			// current; two DrawLine calls in a row add to the same batch with no flush.
			if (!cachingEnabled)
			{
				if (currentDrawer != null && drawer != currentDrawer)
				{
					currentDrawer.ResolveImage();
					currentDrawer.ResolveGroup();
				}
				currentDrawer = drawer;
			}
		}

		/// <summary>
		/// Used for ellipses: it flushes when either the drawer or the pen changes, and unlike the
		/// one-argument overload it applies even while caching is enabled.
		/// </summary>
		private void SwitchDrawer(ActivatorManager drawer, IPen2D pen)
		{
			if (currentDrawer != null)
			{
				if (drawer != currentDrawer || pen != currentPen)
				{
					currentDrawer.ResolveImage();
					currentDrawer.ResolveGroup();
				}
			}
			currentDrawer = drawer;
			currentPen = pen;
		}

		public override RenderOperationLayers Layers
		{
			get
			{
				return layers;
			}
		}

		public override Size ViewportSize
		{
			get
			{
				return viewportSize;
			}
		}

		public override void Clear()
		{
			// Clears to transparent black; the PathSet overload also resets depth to 1 and stencil
			// to 0.
			PathSet.Instance.CopyBuilder(new Color4(0f, 0f, 0f, 0f));
		}

		public override IBrush2D CreateBrush(Color color, double opacity = 1.0, bool? alphaBlend = null)
		{
			return new ClientDesigner(color, opacity, true);
		}

		public override IBrush2D CreateBrush(Brush brush, double opacity, TextureMappingMode mappingMode)
		{
			return new EditorFactory(this, brush, renderTarget, mappingMode);
		}

		public override void FillRectangle(IBrush2D brush, Point pt1, Point pt2, double gradientRotationAngle)
		{
			SwitchDrawer(fillDrawer);
			fillDrawer.BuildMenuItem(brush, pt1, pt2, gradientRotationAngle);
		}

		public override void FillPolygon(IBrush2D brush, IEnumerable<Point> points)
		{
			SwitchDrawer(fillDrawer);
			fillDrawer.BuildMenuItem(brush, points);
		}

		public override void FillArea(IBrush2D brush, IEnumerable<Point> points, double zeroLine, double gradientRotationAngle, bool isVerticalChart)
		{
			SwitchDrawer(fillDrawer);
			fillDrawer.BuildMenuItem(brush, points, zeroLine, gradientRotationAngle, isVerticalChart);
		}

		public override void FillArea(IBrush2D brush, IEnumerable<Tuple<Point, Point>> lines, double gradientRotationAngle = 0.0, bool isVerticalChart = false)
		{
			SwitchDrawer(fillDrawer);
			fillDrawer.BuildMenuItem(brush, lines, gradientRotationAngle, isVerticalChart);
		}

		public override IPen2D CreatePen(Color color, bool antiAliasing, float strokeThickness, double opacity = 1.0, double[] strokeDashArray = null, PenLineCap strokeEndLineCap = PenLineCap.Round)
		{
			return new ClientInvoker(color, antiAliasing, strokeThickness, opacity, strokeDashArray);
		}

		public override void DrawLine(IPen2D pen, Point pt1, Point pt2)
		{
			SwitchDrawer(lineDrawer);
			DialogInvoker dialogInvoker = lineDrawer;
			IPen2D pen2 = pen;
			Point[] array = new Point[2];
			array[0] = pt1;
			array[1] = pt2;
			Point point = dialogInvoker.BuildMenuItem(pen2, array, false);
		}

		/// <summary>
		/// Same path as DrawLine; the endpoints are not extended here as they are in DrawThickLine.
		/// </summary>
		protected override void DrawThinnestLine(IPen2D pen, Point pt1, Point pt2)
		{
			SwitchDrawer(lineDrawer);
			DialogInvoker dialogInvoker = lineDrawer;
			IPen2D pen2 = pen;
			Point[] array = new Point[2];
			array[0] = pt1;
			array[1] = pt2;
			Point point = dialogInvoker.BuildMenuItem(pen2, array, false);
		}

		public IFont3D CreateFont(FontFamily family, int size)
		{
			return new PartitionInfo(family.ToString(), size);
		}

		/// <summary>
		/// Moves each end outward by half the stroke thickness along the line direction. For example, a
		/// thickness of 4 extends each end by 2. It calls SwitchDrawer first, so a pending batch from
		/// another drawer is flushed before the line is added.
		/// </summary>
		protected override void DrawThickLine(IPen2D pen, Point pt1, Point pt2)
		{
			SwitchDrawer(lineDrawer);
			System.Windows.Vector vector = pt2 - pt1;
			vector.Normalize();
			pt1 -= vector * (double)pen.StrokeThickness * 0.5;
			pt2 += vector * (double)pen.StrokeThickness * 0.5;
			DialogInvoker dialogInvoker = lineDrawer;
			IPen2D pen2 = pen;
			Point[] array = new Point[2];
			array[0] = pt1;
			array[1] = pt2;
			Point point = dialogInvoker.BuildMenuItem(pen2, array, false);
		}

		/// <summary>
		/// Null is ignored; an object added twice is disposed twice.
		/// </summary>
		public override void DisposeResourceAfterDraw(IDisposable disposable)
		{
			if (disposable != null)
			{
				disposeAfterDraw.Add(disposable);
			}
		}

		public override void DrawPixelsVertically(int x, int yStartBottom, int yEndTop, IList<int> pixelColorsArgb, double opacity, bool yAxisIsFlipped)
		{
			SwitchDrawer(pixelDrawer);
			pixelDrawer.BuildMenuItem(x, yStartBottom, yEndTop, pixelColorsArgb, opacity, yAxisIsFlipped);
		}

		public override ISprite2D CreateSprite(FrameworkElement fe)
		{
			return new ToolboxCollection(fe, renderTarget, contextId);
		}

		public override void DrawSprite(Point destPoint, ISprite2D sprite2D, Rect srcRect)
		{
			// A single sprite goes through the batched path as a one-element array.
			DrawSprites(new Point[1]
			{
				destPoint
			}, sprite2D, srcRect);
		}

		public override void DrawSprites(IEnumerable<Point> points, ISprite2D sprite2D, Rect srcRect)
		{
			SwitchDrawer(spriteDrawer);
			spriteDrawer.BuildMenuItem(points, sprite2D, srcRect);
		}

		public override void DrawSprites(IEnumerable<Rect> dstRects, ISprite2D sprite2D)
		{
			SwitchDrawer(spriteDrawer);
			spriteDrawer.BuildMenuItem(dstRects, sprite2D);
		}

		public override void DrawEllipse(double width, double height, Point center, IBrush2D brush, IPen2D pen)
		{
			// Consecutive ellipses drawn with the same pen object share one batch; a different pen
			// starts another.
			SwitchDrawer(ellipseDrawer, pen);
			ellipseDrawer.BuildMenuItem(width, height, center, brush, pen);
		}

		public override void DrawEllipses(IEnumerable<Point> centres, float width, float height, IPen2D pen, IBrush2D brush)
		{
			SwitchDrawer(ellipseDrawer, pen);
			ellipseDrawer.BuildMenuItem(width, height, centres, brush, pen);
		}

		public void DrawLine(IPen2D pen, Vector3 pt1, Vector3 pt2)
		{
			drawer3D.BuildMenuItem(pt1, pt2, pen);
		}

		/// <summary>
		/// Order matters. Depth testing is off while the stacks change. The stack selected before
		/// is popped (skipped if none is selected yet). Then the view stack is selected and the
		/// view and projection matrices are loaded, and finally the world stack is selected and
		/// pushed before depth testing is switched back on. Each call pops the entry the previous
		/// call pushed, so repeated calls keep the world stack depth balanced. The loads do not
		/// upload; the new matrices reach the constant buffer at the next PathSet.OpenComponent.
		/// </summary>
		public void SetCamera(ICamera camera)
		{
			PathSet.Instance.CopyBuilder(false);
			PathSet.Instance.AllocateToolbox();
			currentCamera = camera;
			PathSet.Instance.CopyBuilder(TextFileSettings.currentValues);
			PathSet.Instance.JoinControl(currentCamera.ViewMatrix);
			PathSet.Instance.BuildMenuItem(currentCamera.ProjectionMatrix);
			PathSet.Instance.CopyBuilder(TextFileSettings.firstFont);
			PathSet.Instance.AttachXmlFile();
			PathSet.Instance.CopyBuilder(true);
		}

		public void DrawText(IFont3D font, string text, Vector3 location, Vector3 rotation, Color4 color)
		{
			// Requires SetCamera to have run; before that currentCamera is null and this throws.
			Matrix viewMatrix = currentCamera.ViewMatrix;
			Matrix projectionMatrix = currentCamera.ProjectionMatrix;
			font.RenderText(viewMatrix, projectionMatrix, text, color);
		}

		public void DrawCellsGrid(float[][] sampleHeights, uint[][] sampleColors, int width, int height, bool drawSkirt)
		{
			drawer3D.ShowOptions(sampleHeights, sampleColors, width, height, drawSkirt);
		}

		public void SampleRender3D()
		{
			throw new InvalidOperationException(SymbolList.CopyBuilder(2173));
		}

		public override void Dispose()
		{
			LogMessage(SymbolList.CopyBuilder(2300), new object[0]);
			// Drawers are flushed before the target is released, so queued primitives still reach
			// it. Any exception stops the remaining steps and is shown in a message box instead of
			// propagating.
			try
			{
				foreach (ActivatorManager item in drawers)
				{
					item.ResolveImage();
				}
				if (renderTarget != null)
				{
					renderTarget.CopyBuilder();
				}
				foreach (IDisposable item2 in disposeAfterDraw)
				{
					item2.Dispose();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
			LogMessage(SymbolList.CopyBuilder(2325), new object[0]);
		}
	}
}
