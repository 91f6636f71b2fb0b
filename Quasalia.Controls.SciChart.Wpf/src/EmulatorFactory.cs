/*
 * Rasterises chart drawing calls into a 32-bit pixel byte buffer and, when disposed, copies that
 * buffer into a WriteableBitmap shown by a WPF Image. Fills, thick strokes and ellipses go through
 * the rasterizer held in xe in a fixed order: PublishStub on TestSelection, ResolveImage with the
 * geometry, then OptionsType.JoinControl with either one colour or a per-pixel callback for
 * PathScope brushes. Thin aliased lines, sprites and vertical pixel runs skip the rasterizer and
 * write bytes straight into the EditorType reached through TestSelection. Callers make their
 * drawing calls first, then call Dispose to present the frame and release any resources registered
 * with DisposeResourceAfterDraw.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    using Quasalia.Controls.SciChart.Common.Extensions;
    using Quasalia.Controls.SciChart.Rendering.Common;


    /// <summary>
    /// Byte offsets throughout treat each pixel as 4 bytes in blue, green, red, alpha order.
    /// BlendPixel writes alpha at +3, red at +2, green at +1 and blue at +0, and brush pixels are
    /// read back in that same order.
    /// </summary>
    internal class EmulatorFactory : RenderContextBase
    {
        /// <summary>
        /// Target that Dispose copies the finished frame into. Its pixel size also fixes xk, the
        /// viewport size.
        /// </summary>
        private readonly WriteableBitmap bitmap;
        /// <summary>
        /// Clear copies this array, at 4 bytes per uint, into every row, so it must hold at least
        /// one full row of the surface.
        /// </summary>
        private readonly uint[] clearPixels;
        /// <summary>
        /// Rasterizer used by every vector fill and stroke. Its TestSelection is also the route to
        /// the EditorType that the direct pixel writers modify.
        /// </summary>
        protected readonly ActivatorQueue xe;
        private readonly Image image;
        /// <summary>
        /// Surface whose SortAspect byte array Clear overwrites and Dispose copies into the bitmap.
        /// </summary>
        private readonly EditorType renderSurface;
        private readonly RenderOperationLayers layers;
        /// <summary>
        /// Resources kept alive until the frame is presented. Dispose releases them only after the
        /// pixel copy.
        /// </summary>
        private readonly List<IDisposable> disposables;
        private readonly DiskEditor spriteFactory;
        /// <summary>
        /// Bitmap pixel width and height, returned as ViewportSize and used for clipping and copy
        /// lengths.
        /// </summary>
        protected readonly Size xk;
        /// <summary>
        /// Taken only by DrawEllipse, so it orders ellipse draws against each other and against
        /// nothing else.
        /// </summary>
        private object drawLock;

        /// <summary>
        /// Only spriteFactory is null-checked. A null bitmap fails on the next line that reads its
        /// pixel size, and a null rasterizer fails at the PublishStub call.
        /// </summary>
        public EmulatorFactory(Image image, WriteableBitmap bitmap, uint[] clearPixels, EditorType renderSurface, ActivatorQueue rasterizer, DiskEditor spriteFactory)
        {
            this.layers = new RenderOperationLayers();
            this.disposables = new List<IDisposable>();
            this.drawLock = new object();
            if (spriteFactory == null)
            {
                throw new ArgumentNullException();
            }
            this.spriteFactory = spriteFactory;
            // The viewport size is fixed here from the bitmap's pixel dimensions. A later bitmap
            // resize is not reflected in xk.
            this.xk = new Size(bitmap.PixelWidth, bitmap.PixelHeight);
            this.image = image;
            this.bitmap = bitmap;
            this.clearPixels = clearPixels;
            this.renderSurface = renderSurface;
            this.xe = rasterizer;
            // Runs PublishStub once at construction, the same call each fill makes before it hands
            // geometry to ResolveImage.
            this.xe.TestSelection.PublishStub();
        }

        public override RenderOperationLayers Layers
        {
            get
            {
                return this.layers;
            }
        }

        public override Size ViewportSize
        {
            get
            {
                return this.xk;
            }
        }

        /// <summary>
        /// Presents the frame: it copies the whole render surface into the bitmap back buffer,
        /// marks the full bitmap dirty, attaches the bitmap to the Image if needed, and then
        /// disposes the registered resources.
        /// </summary>
        public override void Dispose()
        {
            // A zero-area viewport has nothing to copy, and indexing element 0 of an empty pixel
            // array would throw, so only the registered resources are released.
            if (this.xk.Width == 0 || this.xk.Height == 0)
            {
                this.disposables.ForEach(d => d.Dispose());
                return;
            }
            // Lock must come before BackBuffer is used and Unlock must follow AddDirtyRect,
            // otherwise WPF may read a half-written buffer or never learn that it changed.
            this.bitmap.Lock();
            unsafe
            {
                fixed (byte* sourcePixels = &this.renderSurface.SortAspect()[0])
                {
                    var backBufferPixels = (byte*)this.bitmap.BackBuffer.ToPointer();
                    // The byte count is width × height × 4. For example, 800×600 gives 1,920,000
                    // bytes, so the source array must be at least that long.
                    FunctionDictionary.CopyBytes(sourcePixels, 0, backBufferPixels, 0, (int)(this.xk.Width * this.xk.Height * 4.0));
                }
            }
            
            // The whole bitmap is marked dirty, because the full surface was copied rather than
            // only the parts that changed.
            this.bitmap.AddDirtyRect(new Int32Rect(0, 0, this.bitmap.PixelWidth, this.bitmap.PixelHeight));
            this.bitmap.Unlock();

            // Source is assigned only when it differs, which avoids re-setting the Image's source
            // on every frame.
            if (!ReferenceEquals(this.bitmap, this.image.Source))
            {
                this.image.Source = this.bitmap;
            }
            // Resources registered through DisposeResourceAfterDraw are released here, after
            // the pixels have reached the bitmap.
            foreach (var disposable in this.disposables)
            {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// Returns a DeploymentTable built from the colour and opacity, always passing true for its
        /// second argument.
        /// </summary>
        public override IBrush2D CreateBrush(Color color, double opacity, bool? alphaBlend = null)
        {
            return new DeploymentTable(color, true, opacity);
        }

        /// <summary>
        /// Solid brushes become colour brushes. Any other WPF brush becomes a PathScope, and the
        /// fill methods sample that brush per pixel instead of using a single colour.
        /// </summary>
        public override IBrush2D CreateBrush(Brush brush, double opacity, TextureMappingMode mappingMode)
        {
            if (brush is SolidColorBrush)
            {
                return this.CreateBrush(((SolidColorBrush)brush).Color, opacity, true);
            }
            return new PathScope(brush, mappingMode, this.spriteFactory);
        }

        public override IPen2D CreatePen(Color color, bool antiAliasing, float strokeThickness, double opacity, double[] strokeDashArray = null, PenLineCap strokeEndLineCap = PenLineCap.Round)
        {
            return new WindowOptions(color, strokeThickness, strokeEndLineCap, antiAliasing, opacity, strokeDashArray);
        }

        /// <summary>
        /// DrawSprite and the Rect-based CopyBuilder accept only AddinList sprites, which is the
        /// type this method returns.
        /// </summary>
        public override ISprite2D CreateSprite(FrameworkElement fe)
        {
            return new AddinList(this.spriteFactory.CopyBuilder(fe));
        }

        /// <summary>
        /// Fills each row by copying clearPixels to the byte offset 4 × row × width. With width
        /// 800, row 2 starts at byte 6400.
        /// </summary>
        public override void Clear()
        {
            var row = 0;
            while (row < this.xk.Height)
            {
                Buffer.BlockCopy(this.clearPixels, 0, this.renderSurface.SortAspect(), 4 * row * (int)this.xk.Width, 4 * this.clearPixels.Length);
                row++;
            }
        }

        /// <summary>
        /// Rectangles wholly left, right, above or below the viewport are dropped before any
        /// rasterizer work. Partly visible ones are clipped to the viewport, then filled either
        /// with one colour or by sampling a PathScope brush.
        /// </summary>
        public override void FillRectangle(IBrush2D brush, Point pt1, Point pt2, double gradientRotationAngle)
        {
            // The test needs both corners beyond the same edge. A rectangle from x = −10 to x = 50
            // still passes and is clipped next.
            if (pt1.X < 0.0 && pt2.X < 0.0 || (pt1.Y < 0.0 && pt2.Y < 0.0 || (pt1.Y > this.ViewportSize.Height && pt2.Y > this.ViewportSize.Height)))
            {
                return;
            }
            if (pt1.X > this.ViewportSize.Width && pt2.X > this.ViewportSize.Width)
            {
                return;
            }
            // Clipping happens before the Rect is built, so the geometry handed to the rasterizer
            // never extends past the viewport.
            this.ClipRectangle(ref pt1, ref pt2);
            this.xe.TestSelection.PublishStub();
            var rFromBounds = new Rect(new Point(pt1.X, pt1.Y), new Point(pt2.X, pt2.Y));
            // Rect normalises the two corners, so pt1 and pt2 may come in any order.
            // ConditionTable receives left, bottom, right and top in that order.
            var item = new ConditionTable(rFromBounds.Left, rFromBounds.Bottom, rFromBounds.Right, rFromBounds.Top, 0.0);
            this.xe.TestSelection.ResolveImage(item);
            // PathScope brushes take the per-pixel path: their pixels are rendered once for the
            // viewport size, and the callback maps each (x, y) to a byte index within the fill
            // rectangle.
            if (brush is PathScope)
            {
                var fillRect = new Rect(pt1, pt2);
                var pathBrush = (PathScope)brush;
                var brushPixels = pathBrush.bwh(this.ViewportSize);
                new OptionsType().JoinControl(this.xe.TestSelection, this.xe.TestSelection, this.xe.CopyBuilder, new Func<int, int, NodeResolver>((x, y) =>
                {
                    var index = pathBrush.JoinControl(x, y, fillRect, gradientRotationAngle);
                    // Brush bytes run blue, green, red, alpha, so they are reordered into the red,
                    // green, blue, alpha order that ToRasterColor also uses.
                    return new NodeResolver(brushPixels[index + 2], brushPixels[index + 1], brushPixels[index], brushPixels[index + 3]);
                }));
                return;
            }
            new OptionsType().JoinControl(this.xe.TestSelection, this.xe.TestSelection, this.xe.CopyBuilder, this.ToRasterColor(brush.Color));
        }

        /// <summary>
        /// The first point goes through CopyPane and each later point through SortAspect.
        /// ChangeCondition then runs before the fill.
        /// </summary>
        public override void FillPolygon(IBrush2D brush, IEnumerable<Point> points)
        {
            var path = new IconQueue();
            this.xe.TestSelection.PublishStub();
            var enumerator = points.GetEnumerator();
            // An empty point sequence returns after PublishStub and before any geometry reaches
            // the rasterizer.
            if (!enumerator.MoveNext())
            {
                return;
            }
            
            path.CopyPane(enumerator.Current.X, enumerator.Current.Y);
            while (enumerator.MoveNext())
            {
                path.SortAspect(enumerator.Current.X, enumerator.Current.Y);
            }
            this.xe.TestSelection.ResolveImage(path);
            // The fill is issued only after ResolveImage and ChangeCondition, in the same order
            // FillArea uses.
            this.xe.TestSelection.ChangeCondition();
            if (brush is PathScope)
            {
                var pathBrush = (PathScope)brush;
                var brushPixels = pathBrush.bwh(this.ViewportSize);
                new OptionsType().JoinControl(this.xe.TestSelection, this.xe.TestSelection, this.xe.CopyBuilder, new Func<int, int, NodeResolver>((x, y) =>
                {
                    var index = pathBrush.JoinControl(x, y, 0.0);
                    return new NodeResolver(brushPixels[index + 2], brushPixels[index + 1], brushPixels[index], brushPixels[index + 3]);
                }));
                return;
            }
            new OptionsType().JoinControl(this.xe.TestSelection, this.xe.TestSelection, this.xe.CopyBuilder, this.ToRasterColor(brush.Color));
        }

        /// <summary>
        /// Fills each gap-free run of points down to the zero line. For a horizontal chart the run
        /// is closed by adding (lastX, zeroLine) and then (firstX, zeroLine). For a vertical chart
        /// the zero line is an X value, and the run is closed with (zeroLine, lastY) and then
        /// (zeroLine, firstY).
        /// </summary>
        public override void FillArea(IBrush2D brush, IEnumerable<Point> pointsWithGaps, double zeroLine, double gradientRotationAngle, bool isVerticalChart)
        {
            // The zero line is clipped once for all runs, using the orientation flag to choose
            // which axis it is clipped against.
            zeroLine = this.ClipZeroLineForArea(zeroLine, isVerticalChart);
            foreach (var points in pointsWithGaps.CopyBuilder())
            {
                var path = new IconQueue();
                this.xe.TestSelection.PublishStub();
                // Each run is clipped with ClipArea before its points are added, so off-screen
                // points never reach the rasterizer.
                var enumerator = this.ClipArea(points, 0, 0).GetEnumerator();
                if (!enumerator.MoveNext())
                {
                    // A run with no points after clipping ends the whole call, so runs after it
                    // are not drawn.
                    return;
                }
                
                var firstPoint = enumerator.Current;
                path.CopyPane(firstPoint.X, firstPoint.Y);
                Point? lastPoint = new Point?();
                if (isVerticalChart)
                {
                    while (enumerator.MoveNext())
                    {
                        lastPoint = new Point?(enumerator.Current);
                        path.SortAspect(enumerator.Current.X, enumerator.Current.Y);
                    }
                    // A run with one point leaves lastPoint null, so no closing edge is added and
                    // only the single start point is passed on.
                    if (lastPoint.HasValue)
                    {
                        path.SortAspect(zeroLine, lastPoint.Value.Y);
                        path.SortAspect(zeroLine, firstPoint.Y);
                    }
                }
                else
                {
                    while (enumerator.MoveNext())
                    {
                        lastPoint = new Point?(enumerator.Current);
                        path.SortAspect(enumerator.Current.X, enumerator.Current.Y);
                    }
                    // Example: the run (0,10), (5,20), (10,15) with zeroLine 50 becomes the closed
                    // outline (0,10), (5,20), (10,15), (10,50), (0,50).
                    if (lastPoint.HasValue)
                    {
                        path.SortAspect(lastPoint.Value.X, zeroLine);
                        path.SortAspect(firstPoint.X, zeroLine);
                    }
                }
                this.xe.TestSelection.ResolveImage(path);
                this.xe.TestSelection.ChangeCondition();
                if (brush is PathScope)
                {
                    var pathBrush = (PathScope)brush;
                    var brushPixels = pathBrush.bwh(this.ViewportSize);
                    new OptionsType().JoinControl(this.xe.TestSelection, this.xe.TestSelection, this.xe.CopyBuilder, new Func<int, int, NodeResolver>((x, y) =>
                    {
                        var index = pathBrush.JoinControl(x, y, gradientRotationAngle);
                        return new NodeResolver(brushPixels[index + 2], brushPixels[index + 1], brushPixels[index], brushPixels[index + 3]);
                    }));
                }
                else
                {
                    new OptionsType().JoinControl(this.xe.TestSelection, this.xe.TestSelection, this.xe.CopyBuilder, this.ToRasterColor(brush.Color));
                }
            }
        }

        /// <summary>
        /// Fills each band made from pairs of points. ClipArea turns each group into one outline
        /// that is passed to the rasterizer as is, with no zero-line closing.
        /// </summary>
        public override void FillArea(IBrush2D brush, IEnumerable<Tuple<Point, Point>> lines, double gradientRotationAngle = 0.0, bool isVerticalChart = false)
        {
            foreach (var points in lines.CopyBuilder())
            {
                var path = new IconQueue();
                this.xe.TestSelection.PublishStub();
                var source = this.ClipArea(points).ToArray();
                // Fewer than two points cannot enclose any area. This ends the call, and later
                // groups are not drawn.
                if (source.Length < 2)
                {
                    return;
                }
                
                path.CopyPane(source[0].X, source[0].Y);
                for (var index = 1; index < source.Length; ++index)
                {
                    path.SortAspect(source[index].X, source[index].Y);
                }
                this.xe.TestSelection.ResolveImage(path);
                this.xe.TestSelection.ChangeCondition();
                if (brush is PathScope)
                {
                    var pathBrush = (PathScope)brush;
                    var brushPixels = pathBrush.bwh(this.ViewportSize);
                    new OptionsType().JoinControl(this.xe.TestSelection, this.xe.TestSelection, this.xe.CopyBuilder, new Func<int, int, NodeResolver>((x, y) =>
                    {
                        var index = pathBrush.JoinControl(x, y, gradientRotationAngle);
                        return new NodeResolver(brushPixels[index + 2], brushPixels[index + 1], brushPixels[index], brushPixels[index + 3]);
                    }));
                }
                else
                {
                    var mutable = this.ToRasterColor(brush.Color);
                    new OptionsType().JoinControl(this.xe.TestSelection, this.xe.TestSelection, this.xe.CopyBuilder, mutable);
                }
            }
        }

        /// <summary>
        /// Fills the triangle p1, p2, p3 with one colour. ReduceToolbox runs on the path after its
        /// three points and before it is resolved.
        /// </summary>
        public void CopyBuilder(Point p1, Point p2, Point p3, Color color)
        {
            var path = new IconQueue();
            path.CopyPane(p1.X, p1.Y);
            path.SortAspect(p2.X, p2.Y);
            path.SortAspect(p3.X, p3.Y);
            path.ReduceToolbox();
            this.xe.TestSelection.ResolveImage(path);
            new OptionsType().JoinControl(this.xe.TestSelection, this.xe.TestSelection, this.xe.CopyBuilder, this.ToRasterColor(color));
        }

        /// <summary>
        /// Strokes the triangle outline. Thickness above 2 switches on round joins and round caps,
        /// and thickness of 2 or less uses no join.
        /// </summary>
        public void CopyBuilder(Point p1, Point p2, Point p3, float strokeThickness, Color color)
        {
            double thickness = strokeThickness;
            var stroke = new StreamHelper(thickness, new ActionScope());
            var colors = new ActivatorTable(this.xe.TestSelection, stroke);
            var menu = new MenuItemHelper(colors);
            // The test is strictly greater than 2 here, while DrawLines uses 2 or more. So at
            // thickness 2.0 this outline has no join, but a polyline gets round ones.
            var lineJoin = thickness > 2.0 ? MenuItemHelper.StoreTree.RoundJoin : MenuItemHelper.StoreTree.NoJoin;
            menu.CopyBuilder(lineJoin);
            var roundCap = thickness > 2.0;
            menu.CopyBuilder(roundCap);
            var path = new IconQueue();
            path.CopyPane(p1.X, p1.Y);
            path.SortAspect(p2.X, p2.Y);
            path.SortAspect(p3.X, p3.Y);
            // Returning to p1 closes the outline, so the edge from p3 back to p1 is stroked too.
            path.SortAspect(p1.X, p1.Y);
            var brushes = new[]
                              {
                                  this.ToRasterColor(color)
                              };
            // One colour and one path id of 0 go with the count of 1 passed next, so the whole
            // path is drawn in the single colour.
            var pathIds = new[]
                             {
                                0
                             };
            menu.CopyBuilder(path, brushes, pathIds, 1);
        }

        /// <summary>
        /// Strokes a single segment by wrapping a two-point path in ConditionService with the pen
        /// thickness and a cap. Square caps map to CommandFactory.SquareFlat, and every other cap
        /// maps to CommandFactory.Round.
        /// </summary>
        protected override void DrawThickLine(IPen2D pen, Point pt1, Point pt2)
        {
            var lineCap = pen.StrokeEndLineCap == PenLineCap.Square ? CommandFactory.SquareFlat : CommandFactory.Round;
            var path = new IconQueue();
            var stroke = new ConditionService(path, pen.StrokeThickness);
            stroke.InsertDeployment(FunctionResolver.currentId);
            stroke.InsertDeployment(GroupCollection.containerInstance);
            stroke.InsertDeployment(lineCap);
            this.xe.TestSelection.PublishStub();
            path.CopyPane(pt1.X, pt1.Y);
            path.SortAspect(pt2.X, pt2.Y);
            this.xe.TestSelection.ResolveImage(stroke);
            // For aliased pens ActivityStack(0.5) is set before the fill, the same setting
            // DrawLines uses for them.
            if (!pen.Antialiased)
            {
                this.xe.TestSelection.ResolveGroup(new ActivityStack(0.5));
            }
            new OptionsType().JoinControl(this.xe.TestSelection, this.xe.TestSelection, this.xe.CopyBuilder, this.ToRasterColor(pen.Color));
            // Setting ActionScope again afterwards stops the aliased setting from carrying over
            // into later draws on the same rasterizer.
            if (!pen.Antialiased)
            {
                this.xe.TestSelection.ResolveGroup(new ActionScope());
            }
        }

        /// <summary>
        /// Antialiased pens go through the full stroke path. Aliased pens are drawn one pixel wide
        /// with the integer line routine below, so pen thickness is ignored on that branch.
        /// </summary>
        protected override void DrawThinnestLine(IPen2D pen, Point pt1, Point pt2)
        {
            if (pen.Antialiased)
            {
                this.DrawThickLine(pen, pt1, pt2);
            }
            else
            {
                // The end points are truncated to integers, so for example (10.9, 3.2) becomes
                // (10, 3) before clipping.
                var target = ((MenuTable)this.xe.TestSelection).UpdateOutline as EditorType;
                DrawAliasedLine(target, target.SortAspect(), (int)this.xk.Width, (int)this.xk.Height, (int)pt1.X, (int)pt1.Y, (int)pt2.X, (int)pt2.Y, pen.Color);
            }
        }

        /// <summary>
        /// Dashed pens are drawn by the base implementation. Solid pens are stroked here as one
        /// path per gap-free run, with NaN X values inside a run starting a new sub-path.
        /// </summary>
        public override void DrawLines(IPen2D pen, IEnumerable<Point> pointsWithGaps, bool closeGaps)
        {
            if (pen.StrokeDashArray != null)
            {
                base.DrawLines(pen, pointsWithGaps, closeGaps);
            }
            else
            {
                // Declared outside the loop, so it carries the last drawn point from one run to
                // the next when closeGaps is set.
                Point? lastPoint = new Point?();
                // The point stream is split into runs and then fitted to the viewport size before
                // any stroking.
                foreach (var pointsWithGap in pointsWithGaps.CopyBuilder().CopyBuilder(this.ViewportSize))
                {
                    var thickness = pen.StrokeThickness;
                    AssistantTree assistantTree;
                    if (pen.Antialiased)
                    {
                        assistantTree = (AssistantTree)new ActionScope();
                    }
                    else
                    {
                        assistantTree = new ActivityStack(0.5);
                    }
                    var stroke = new StreamHelper(thickness, assistantTree);
                    var colors = new ActivatorTable(this.xe.TestSelection, stroke);
                    var menu = new MenuItemHelper(colors);
                    // Thickness of 2 or more selects both round joins and round caps. Thinner pens
                    // get no join and square ends.
                    var mode = (double)thickness >= 2.0;
                    menu.CopyBuilder(mode ? MenuItemHelper.StoreTree.RoundJoin : MenuItemHelper.StoreTree.NoJoin);
                    menu.CopyBuilder(mode);
                    var path = new IconQueue();
                    var enumerator = pointsWithGap.GetEnumerator();
                    if (!enumerator.MoveNext())
                    {
                        // An empty run ends the whole call, so runs after it are not drawn.
                        return;
                    }
                    // When gaps are closed, the run starts at the previous run's last point and
                    // immediately adds a line to its own first point, which bridges the gap.
                    // Otherwise the run starts at its own first point.
                    if (closeGaps && lastPoint.HasValue)
                    {
                        var pt = lastPoint.Value;
                        var x = pt.X;
                        var pt1 = lastPoint.Value;
                        var y = pt1.Y;
                        path.CopyPane(x, y);
                        var pt2 = enumerator.Current;
                        var x1 = pt2.X;
                        var pt3 = enumerator.Current;
                        var y1 = pt3.Y;
                        path.SortAspect(x1, y1);
                    }
                    else
                    {
                        var pt = enumerator.Current;
                        var x = pt.X;
                        var pt1 = enumerator.Current;
                        var y = pt1.Y;
                        path.CopyPane(x, y);
                    }
                    while (enumerator.MoveNext())
                    {
                        var pt = enumerator.Current;
                        // A NaN X point is dropped, and the point after it starts a new sub-path
                        // through CopyPane instead of being joined by a line. A NaN at the end of
                        // the run is simply skipped.
                        if (double.IsNaN(pt.X))
                        {
                            if (enumerator.MoveNext())
                            {
                                var pt1 = enumerator.Current;
                                var x = pt1.X;
                                var pt2 = enumerator.Current;
                                var y = pt2.Y;
                                path.CopyPane(x, y);
                            }
                        }
                        else
                        {
                            var pt1 = enumerator.Current;
                            var x = pt1.X;
                            var pt2 = enumerator.Current;
                            var y = pt2.Y;
                            path.SortAspect(x, y);
                            // Only points added with SortAspect update lastPoint. A run whose only
                            // point is its first one leaves lastPoint as it was.
                            lastPoint = new Point?(enumerator.Current);
                        }
                    }
                    var brushes = new List<NodeResolver>
                                      {
                                          this.ToRasterColor(pen.Color)
                                      };
                    // A single path id of 0 with count 1 strokes the whole path in the pen colour.
                    var array = new int[]
                                   {
                                     0
                                   };
                    menu.CopyBuilder(path, brushes.ToArray(), array, 1);
                }
            }
        }

        /// <summary>
        /// Null is ignored. The list keeps duplicates, so an object registered twice is disposed
        /// twice when Dispose runs.
        /// </summary>
        public override void DisposeResourceAfterDraw(IDisposable disposable)
        {
            if (disposable == null)
            {
                return;
            }
            this.disposables.Add(disposable);
        }

        /// <summary>
        /// Builds a NodeResolver in red, green, blue, alpha order from a WPF colour. The PathScope
        /// callbacks also build their colours in this order.
        /// </summary>
        private NodeResolver ToRasterColor(Color color)
        {
            return new NodeResolver(color.R, color.G, color.B, color.A);
        }

        /// <summary>
        /// Its CopyBuilder returns 1 for every input value.
        /// </summary>
        private class UnitTransform : AssistantTree
        {
            #region Methods

            public double CopyBuilder(Double value)
            {
                return 1;
            }

            #endregion
        }

        /// <summary>
        /// Moves a negative start up to 0 and shortens the length by the same amount. It returns
        /// how far the source must be skipped. Example: start −3 with length 10 becomes start 0,
        /// length 7, and returns 3. If start + length ≤ 0, nothing changes and 0 is returned.
        /// </summary>
        private int ClipStart(ref int start, ref double length)
        {
            var offset = 0;
            if (start < 0 && start + length > 0.0)
            {
                offset = -start;
                length = length - offset;
                start = start + offset;
            }
            return offset;
        }

        /// <summary>
        /// Copies the whole sprite with its top-left corner at destPoint, with no scaling. Fully
        /// transparent pixels are skipped, opaque ones are copied byte for byte, and the rest are
        /// blended through ImageSerializer and NodeInvoker.
        /// </summary>
        public override void DrawSprite(Point destPoint, ISprite2D sprite, Rect srcRect)
        {
            // Only AddinList sprites carry the pixel array and index methods this copy needs.
            var addinList = sprite as AddinList;
            if (addinList == null)
            {
                throw new ArgumentException(string.Format(PageScope.CopyBuilder(15541), typeof(AddinList)));
            }
            var target = ((MenuTable)this.xe.TestSelection).UpdateOutline as EditorType;
            var pixelReader = new ImageSerializer();
            var blender = new NodeInvoker();
            var spritePixels = addinList.CopyBuilder();
            var targetPixels = target.SortAspect();
            var destY = (int)destPoint.Y;
            var destX = (int)destPoint.X;
            var spriteWidth = addinList.Width;
            var spriteHeight = addinList.Height;
            // Clipping the left and top edges moves the start of the sprite read by srcX and srcY
            // pixels, so the visible part lines up with the viewport edge.
            var srcX = this.ClipStart(ref destX, ref spriteWidth);
            var srcY = this.ClipStart(ref destY, ref spriteHeight);
            // A destination still negative after ClipStart means the sprite lies wholly left of or
            // above the surface.
            if (destY < 0 || destX < 0)
            {
                return;
            }
            var row = 0;
            // ShowOptions bounds rows and BuildMenuItem bounds columns, so the right and bottom
            // edges are clipped row by row and pixel by pixel rather than beforehand.
            while (row < spriteHeight && row + destY < target.ShowOptions && destX < target.BuildMenuItem)
            {
                var srcIndex = addinList.CopyBuilder(srcX, row + srcY);
                var destIndex = target.PublishStub(destX, row + destY);
                for (var column = 0; column < spriteWidth && column + destX < target.BuildMenuItem; ++column)
                {
                    var alpha = (int)spritePixels[srcIndex + 3];
                    // Alpha is read at byte +3 of each source pixel. Every branch advances both
                    // indices by exactly 4 bytes, which keeps source and destination in step.
                    switch (alpha)
                    {
                        case 0:
                            srcIndex += 4;
                            destIndex += 4;
                            break;
                        // Opaque pixels replace the destination outright, and the four
                        // post-increments do the 4-byte advance.
                        case byte.MaxValue:
                            targetPixels[destIndex++] = spritePixels[srcIndex++];
                            targetPixels[destIndex++] = spritePixels[srcIndex++];
                            targetPixels[destIndex++] = spritePixels[srcIndex++];
                            targetPixels[destIndex++] = spritePixels[srcIndex++];
                            break;
                        // Partly transparent pixels are blended at (destX + column, row + destY)
                        // through UpdateOutline's offset, not through destIndex. destIndex is
                        // still advanced to stay aligned.
                        default:
                            var color = pixelReader.JoinControl(spritePixels, srcIndex);
                            int offset;
                            var pixels = target.UpdateOutline(destX + column, row + destY, out offset);
                            blender.ShowOptions(pixels, offset, color);
                            srcIndex += 4;
                            destIndex += 4;
                            break;
                    }
                }
                ++row;
            }
        }

        /// <summary>
        /// Draws a sprite stretched or shrunk to fill destRect by nearest-neighbour sampling. Every
        /// destination pixel inside the surface picks the source pixel at the same fraction of the
        /// sprite's width and height.
        /// </summary>
        public void CopyBuilder(Rect destRect, ISprite2D sprite)
        {
            var addinList = sprite as AddinList;
            if (addinList == null)
            {
                throw new ArgumentException(string.Format(PageScope.CopyBuilder(15541), typeof(AddinList)));
            }
            var target = ((MenuTable)this.xe.TestSelection).UpdateOutline as EditorType;
            var pixelReader = new ImageSerializer();
            var blender = new NodeInvoker();
            var spritePixels = addinList.CopyBuilder();
            var targetPixels = target.SortAspect();
            var spriteWidth = addinList.Width;
            var spriteHeight = addinList.Height;
            var left = (int)destRect.Left;
            var top = (int)destRect.Top;
            var destWidth = (int)destRect.Width;
            var destHeight = (int)destRect.Height;
            // The loop runs column-major and checks bounds per pixel, so a rectangle partly off
            // the surface is drawn only where it overlaps.
            for (var column = 0; column < destWidth; ++column)
            {
                for (var row = 0; row < destHeight; ++row)
                {
                    if (column + left >= 0 && column + left < target.BuildMenuItem && (row + top >= 0 && row + top < target.ShowOptions))
                    {
                        // Example: destWidth 20 with spriteWidth 10 gives column 5 → 5 / 20 × 10 =
                        // 2.5 → 2, so each source column fills two destination columns.
                        var srcX = (int)(column / (double)destWidth * spriteWidth);
                        var srcY = (int)(row / (double)destHeight * spriteHeight);
                        var srcIndex = addinList.CopyBuilder(srcX, srcY);
                        // The alpha byte at srcIndex + 3 chooses between skip, straight copy and
                        // blend, as in DrawSprite.
                        switch (spritePixels[srcIndex + 3])
                        {
                            case 0:
                                continue;
                            case byte.MaxValue:
                                var destIndex = target.PublishStub(column + left, row + top);
                                targetPixels[destIndex++] = spritePixels[srcIndex++];
                                targetPixels[destIndex++] = spritePixels[srcIndex++];
                                targetPixels[destIndex++] = spritePixels[srcIndex++];
                                targetPixels[destIndex++] = spritePixels[srcIndex++];
                                continue;
                            default:
                                var color = pixelReader.JoinControl(spritePixels, srcIndex);
                                int offset;
                                var pixels = target.UpdateOutline(column + left, row + top, out offset);
                                blender.ShowOptions(pixels, offset, color);
                                continue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the same sprite unscaled at each point, in sequence order.
        /// </summary>
        public override void DrawSprites(IEnumerable<Point> points, ISprite2D sprite, Rect srcRect)
        {
            foreach (var dstPoint in points)
            {
                this.DrawSprite(dstPoint, sprite, srcRect);
            }
        }

        /// <summary>
        /// Draws the same sprite scaled into each rectangle, in sequence order.
        /// </summary>
        public override void DrawSprites(IEnumerable<Rect> dstRects, ISprite2D sprite2D)
        {
            foreach (var dstRect in dstRects)
            {
                this.CopyBuilder(dstRect, sprite2D);
            }
        }

        /// <summary>
        /// Fills the ellipse with the brush's single colour (even for PathScope brushes), then
        /// strokes its outline at the pen's thickness and colour. Width and height are full
        /// diameters and are halved into radii.
        /// </summary>
        public override void DrawEllipse(double width, double height, Point center, IBrush2D brush, IPen2D pen)
        {
            // Only the centre is tested, so an ellipse centred just off-screen is skipped even if
            // part of it would be visible.
            if (!this.IsInBounds(center))
            {
                return;
            }
            lock (this.drawLock)
            {
                this.xe.TestSelection.PublishStub();
                // Example: width 10 and height 6 give radii 5 and 3 around the centre.
                var ellipse = new FunctionManager(center.X, center.Y, width / 2.0, height / 2.0, 0, false);
                this.xe.TestSelection.ResolveImage(ellipse);
                new OptionsType().JoinControl(this.xe.TestSelection, this.xe.TestSelection, this.xe.CopyBuilder, this.ToRasterColor(brush.Color));
                // The stroke wraps the same ellipse geometry, so the outline follows the filled
                // shape exactly.
                var stroke = new ConditionService(ellipse, 1.0);
                stroke.InsertDeployment(FunctionResolver.currentId);
                stroke.InsertDeployment(GroupCollection.containerInstance);
                stroke.InsertDeployment(CommandFactory.firstFont);
                stroke.InsertDeployment((double)pen.StrokeThickness);
                this.xe.TestSelection.ResolveImage(stroke);
                new OptionsType().JoinControl(this.xe.TestSelection, this.xe.TestSelection, this.xe.CopyBuilder, this.ToRasterColor(pen.Color));
                // PublishStub runs again at the end, so the rasterizer is left in the same state
                // that the start of a fill sets up.
                this.xe.TestSelection.PublishStub();
            }
        }

        /// <summary>
        /// Each centre is drawn through DrawEllipse, so each one takes the lock and is
        /// bounds-checked separately.
        /// </summary>
        public override void DrawEllipses(IEnumerable<Point> centres, float width, float height, IPen2D pen, IBrush2D brush)
        {
            foreach (var centre in centres)
            {
                this.DrawEllipse(width, height, centre, brush, pen);
            }
        }

        /// <summary>
        /// Paints one pixel column at x0 from the colour list. The list is stretched over the span
        /// from bottom to top, optionally reversed, and either copied or alpha-blended at the given
        /// opacity.
        /// </summary>
        public override void DrawPixelsVertically(int x0, int yStartBottom, int yEndTop, IList<int> pixelColorsArgb, double opacity, bool yAxisIsFlipped)
        {
            // The swap makes yStartBottom the larger value whatever order the arguments came in,
            // so the span below is never negative.
            var bottom = Math.Max(yStartBottom, yEndTop);
            yEndTop = Math.Min(yStartBottom, yEndTop);
            yStartBottom = bottom;
            var target = ((MenuTable)this.xe.TestSelection).UpdateOutline as EditorType;
            var pixels = target.SortAspect();
            var surfaceHeight = target.ShowOptions;
            // A zero-height span draws nothing, and returning here also keeps the index
            // calculation from dividing by zero.
            if (yStartBottom == yEndTop)
            {
                return;
            }
            // Opacity is scaled by 256 into a byte. For example, 0.5 gives 128. Opacity of exactly
            // 1.0 never uses this value, because that case takes the plain copy branch.
            var alpha = (byte)(opacity * 256.0);
            // Iteration runs from the bottom row up to the top row. The in-range check below drops
            // rows at or beyond the surface height and rows below zero.
            for (var y = Math.Min(yStartBottom, surfaceHeight); y >= yEndTop && y >= 0; --y)
            {
                if (y >= 0 && y < surfaceHeight)
                {
                    // Example: a span from 100 down to 0 with 50 colours gives y = 100 → index 0
                    // and y = 51 → 49 × 50 / 100 = 24. At y = 0 the index is 50, which falls
                    // outside the list, so that row is skipped.
                    var colorIndex = (yStartBottom - y) * pixelColorsArgb.Count / (yStartBottom - yEndTop);
                    if (yAxisIsFlipped)
                    {
                        // With a flipped axis the colour order is reversed, so index 0 becomes
                        // Count − 1.
                        colorIndex = pixelColorsArgb.Count - 1 - colorIndex;
                    }
                    if (colorIndex >= 0 && colorIndex < pixelColorsArgb.Count)
                    {
                        var argb = pixelColorsArgb[colorIndex];
                        var offset = target.PublishStub(x0, y);
                        // Only an opacity of exactly 1.0 copies straight. Any other value blends
                        // the colour over the existing pixel.
                        if (opacity != 1.0)
                        {
                            var srcAlpha = alpha;
                            // The colour int is read as alpha in bits 24–31, red in bits 16–23,
                            // green in bits 8–15 and blue in bits 0–7. The colour's own alpha is
                            // ignored here, and the opacity alpha is used instead.
                            var srcR = (byte)((argb & 16711680) >> 16);
                            var srcG = (byte)((argb & 65280) >> 8);
                            var srcB = (byte)(argb & 255);
                            var dstR = pixels[offset + 2];
                            var dstG = pixels[offset + 1];
                            var dstB = pixels[offset];
                            var dstA = pixels[offset + 3];
                            // This is the same blend formula BlendPixel uses, with the destination
                            // colour weighted by its own alpha. 65025 is 255 × 255.
                            var newR = (srcR * srcAlpha / byte.MaxValue) + (dstR * dstA * (byte.MaxValue - srcAlpha) / 65025);
                            var newG = (srcG * srcAlpha / byte.MaxValue) + (dstG * dstA * (byte.MaxValue - srcAlpha) / 65025);
                            var newB = (srcB * srcAlpha / byte.MaxValue) + (dstB * dstA * (byte.MaxValue - srcAlpha) / 65025);
                            var newA = srcAlpha + (dstA * (byte.MaxValue - srcAlpha) / byte.MaxValue);
                            pixels[offset + 2] = (byte)newR;
                            pixels[offset + 1] = (byte)newG;
                            pixels[offset] = (byte)newB;
                            pixels[offset + 3] = (byte)newA;
                        }
                        else
                        {
                            // The straight copy writes blue, green, red and then alpha, which
                            // keeps the colour's own alpha.
                            pixels[offset++] = (byte)(argb & 255);
                            pixels[offset++] = (byte)((argb & 65280) >> 8);
                            pixels[offset++] = (byte)((argb & 16711680) >> 16);
                            pixels[offset] = (byte)((argb & 4278190080L) >> 24);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes nothing for coordinates outside 0 ≤ x &lt; width and 0 ≤ y &lt; height, and
        /// blends the colour in otherwise.
        /// </summary>
        private static void SetPixelClipped(EditorType surface, byte[] pixels, int width, int height, int x, int y, Color color)
        {
            if (y >= height || y < 0 || (x >= width || x < 0))
            {
                return;
            }
            BlendPixel(surface, pixels, width, color, y, x);
        }

        /// <summary>
        /// Draws an aliased one-pixel line with integer error stepping. It takes diagonal or
        /// straight steps along the longer axis, blending every in-bounds pixel into the byte
        /// array.
        /// </summary>
        private static void DrawAliasedLine(EditorType surface, byte[] pixels, int width, int height, int x1, int y1, int x2, int y2, Color color)
        {
            // Quick reject when both ends lie above the surface or both lie below it, before the
            // clipping call.
            if (y1 < 0 && y2 < 0 || y1 > height && y2 > height)
            {
                return;
            }
            if (x1 == x2 && y1 == y2)
            {
                SetPixelClipped(surface, pixels, width, height, x1, y1, color);
            }
            else
            {
                // Function.JoinControl clips the end points to the surface rectangle through the
                // ref parameters. A false result means nothing is left to draw.
                if (!Function.JoinControl(new Rect(0.0, 0.0, width, height), ref x1, ref y1, ref x2, ref y2))
                {
                    return;
                }
                var dx = x2 - x1;
                var dy = y2 - y1;
                var stepX = 0;
                if (dx < 0)
                {
                    dx = -dx;
                    stepX = -1;
                }
                else if (dx > 0)
                {
                    stepX = 1;
                }
                var stepY = 0;
                if (dy < 0)
                {
                    dy = -dy;
                    stepY = -1;
                }
                else if (dy > 0)
                {
                    stepY = 1;
                }
                int straightStepX;
                int straightStepY;
                int diagonalStepX;
                int diagonalStepY;
                int shortDelta;
                int longDelta;
                // Whichever axis changes more becomes the long axis. Each step moves one pixel
                // along it, and diagonal steps also move one pixel along the short axis.
                if (dx > dy)
                {
                    straightStepX = stepX;
                    straightStepY = 0;
                    diagonalStepX = stepX;
                    diagonalStepY = stepY;
                    shortDelta = dy;
                    longDelta = dx;
                }
                else
                {
                    straightStepX = 0;
                    straightStepY = stepY;
                    diagonalStepX = stepX;
                    diagonalStepY = stepY;
                    shortDelta = dx;
                    longDelta = dy;
                }
                var x = x1;
                var y = y1;
                // The error starts at half the long delta. Trace for (0,0)→(4,2): error 2 → 0
                // straight (1,0); −2 → 2 diagonal (2,1); 0 straight (3,1); −2 → 2 diagonal (4,2).
                var error = longDelta >> 1;
                if (y < height && y >= 0 && (x < width && x >= 0))
                {
                    BlendPixel(surface, pixels, width, color, y, x);
                }
                // The start pixel is drawn before the loop, so longDelta steps give longDelta + 1
                // pixels, which includes both end points.
                for (var index = 0; index < longDelta; ++index)
                {
                    error -= shortDelta;
                    if (error < 0)
                    {
                        error = error + longDelta;
                        x = x + diagonalStepX;
                        y = y + diagonalStepY;
                    }
                    else
                    {
                        x = x + straightStepX;
                        y = y + straightStepY;
                    }
                    if (y < height && y >= 0 && (x < width && x >= 0))
                    {
                        BlendPixel(surface, pixels, width, color, y, x);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one colour into the byte array at (column, row). Opaque colours replace the
        /// pixel, and any other alpha is blended with the existing pixel.
        /// </summary>
        private static void BlendPixel(EditorType surface, byte[] pixels, int width, Color color, int row, int column)
        {
            // Row-major with 4 bytes per pixel. Example: width 800 at row 2, column 3 gives (1600
            // + 3) × 4 = 6412.
            var index = (row * width + column) * 4;
            var srcA = color.A;
            var srcR = color.R;
            var srcG = color.G;
            var srcB = color.B;
            // The opaque case skips the arithmetic. Example of the blend branch: source red 255 at
            // alpha 128 over opaque black gives red 128 and alpha 128 + 255 × 127 / 255 = 255.
            if (color.A == byte.MaxValue)
            {
                pixels[index + 3] = srcA;
                pixels[index + 2] = srcR;
                pixels[index + 1] = srcG;
                pixels[index] = srcB;
            }
            else
            {
                var dstA = pixels[index + 3];
                var dstR = pixels[index + 2];
                var dstG = pixels[index + 1];
                var dstB = pixels[index];
                // This blend draws the new colour over the existing pixel, weighted by the
                // source alpha.
                var newR = (srcR * srcA / byte.MaxValue) + (dstR * dstA * (byte.MaxValue - srcA) / 65025);
                var newG = (srcG * srcA / byte.MaxValue) + (dstG * dstA * (byte.MaxValue - srcA) / 65025);
                var newB = (srcB * srcA / byte.MaxValue) + (dstB * dstA * (byte.MaxValue - srcA) / 65025);
                var newA = srcA + (dstA * (byte.MaxValue - srcA) / byte.MaxValue);
                pixels[index + 3] = (byte)newA;
                pixels[index + 2] = (byte)newR;
                pixels[index + 1] = (byte)newG;
                pixels[index] = (byte)newB;
            }
        }
    }
}
