/*
 * Draws chart primitives (sprites, rectangles, polygons, areas, lines and ellipses) straight into
 * one WriteableBitmap. It does so through a BitmapContext that is opened in the constructor and
 * held until Dispose. Brush and pen factories turn WPF colours and brushes into solid ProjectTree
 * brushes, textured DatabaseToken brushes backed by the shared ConditionToken cache, and
 * ResourceSite pens. Each fill method turns its geometry into a flat array of integer x,y pairs,
 * then either fills it with one solid colour or calls back per pixel to sample the brush texture.
 * Dispose must follow drawing: it closes the context, shows the bitmap in the Image and disposes
 * resources queued during drawing.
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

    internal class MethodService : RenderContextBase
    {
        private readonly Rendering.Common.RenderOperationLayers layers = new RenderOperationLayers();
        private readonly BitmapContext bitmapContext;
        /// <summary>
        /// Resources handed to DisposeResourceAfterDraw; they are disposed only at the end of
        /// Dispose, after the bitmap has been shown.
        /// </summary>
        private readonly List<IDisposable> disposables = new List<IDisposable>();
        private readonly Image image;
        private readonly WriteableBitmap bitmap;

        private Size viewportSize;
        private readonly ConditionToken textureCache;
        /// <summary>
        /// End point of the last antialiased thin line, used to skip a shared first pixel on the
        /// next one. Both start at -1, so the first line after construction does not match unless
        /// it starts at (-1,-1).
        /// </summary>
        private int lastX = -1;
        private int lastY = -1;

        public MethodService(Image image, WriteableBitmap bitmap, Size viewportSize, ConditionToken textureCache)
        {
            this.textureCache = textureCache;
            this.image = image;
            this.bitmap = bitmap;
            this.viewportSize = viewportSize;
            // The context stays open for the whole life of this object; every draw call writes
            // through it and Dispose closes it.
            this.bitmapContext = this.bitmap.GetBitmapContext();
        }

        public override RenderOperationLayers Layers
        {
            get { return this.layers; }
        }

        public override Size ViewportSize
        {
            get { return this.viewportSize; }
        }

        /// <summary>
        /// Blending is on when asked for, or when alphaBlend is null and the effective alpha is
        /// below opaque. A=255 with opacity 1 gives 255, so no blending; opacity 0.5 gives 127.5,
        /// so blending.
        /// </summary>
        public override IBrush2D CreateBrush(Color seriesColor, double opacity = 1, bool? alphaBlend = null)
        {
            var color = seriesColor;
            var colorCode = ComponentQueue.ViewReference(opacity, seriesColor);
            var blend = alphaBlend;
            return new ProjectTree(
                color, 
                colorCode, 
                blend ?? ((seriesColor.A * opacity) < 255d));
        }

        /// <summary>
        /// Solid colour brushes take the colour path and ignore the mapping mode; any other brush
        /// becomes a textured brush sharing this context's cache.
        /// </summary>
        public override IBrush2D CreateBrush(Brush brush, double opacity, TextureMappingMode textureMappingMode)
        {
            var solidBrush = brush as SolidColorBrush;
            if (solidBrush != null)
            {
                return this.CreateBrush(solidBrush.Color, opacity);
            }

            return new DatabaseToken(brush, textureMappingMode, this.textureCache);
        }

        public override IPen2D CreatePen(Color seriesColor, bool antiAliasing, float strokeThickness, double opacity = 1, double[] strokeDashArray = null, PenLineCap strokeEndLineCap = PenLineCap.Round)
        {
            return new ResourceSite(seriesColor, ComponentQueue.ViewReference(opacity, seriesColor), strokeThickness, strokeEndLineCap, antiAliasing, opacity, strokeDashArray);
        }

        /// <summary>
        /// The sprite comes from the cache, so it is rasterized only on the first request for an
        /// element key.
        /// </summary>
        public override ISprite2D CreateSprite(FrameworkElement fe)
        {
            return new NetworkSet(this.textureCache.ViewReference(fe));
        }

        public override void Clear()
        {
            this.bitmapContext.ViewReference();
        }

        /// <summary>
        /// sprite2D must be the NetworkSet made by CreateSprite; any other implementation yields
        /// null from the cast and the call throws.
        /// </summary>
        public override void DrawSprite(Point destPoint, ISprite2D sprite2D, Rect srcRect)
        {
            ComponentQueue.ViewReference(this.bitmapContext.ViewReference, new Rect(destPoint.X, destPoint.Y, sprite2D.Width, sprite2D.Height), (sprite2D as NetworkSet).ViewReference, srcRect);
        }

        /// <summary>
        /// One destination Rect is reused and only moved for each point, so every copy has the
        /// sprite's size and the same source rectangle.
        /// </summary>
        public override void DrawSprites(IEnumerable<Point> points, ISprite2D sprite2D, Rect srcRect)
        {
            var destRect = new Rect(0, 0, sprite2D.Width, sprite2D.Height);
            var writeableBitmap = (sprite2D as NetworkSet).ViewReference;
            foreach (Point destPoint in points)
            {
                destRect.X = destPoint.X;
                destRect.Y = destPoint.Y;

                ComponentQueue.ViewReference(this.bitmapContext.ViewReference, destRect, writeableBitmap, srcRect);
            }
        }

        /// <summary>
        /// Every destination rect receives the whole sprite, from (0,0) to its width and height.
        /// </summary>
        public override void DrawSprites(IEnumerable<Rect> dstRects, ISprite2D sprite2D)
        {
            WriteableBitmap writeableBitmap = (sprite2D as NetworkSet).ViewReference;
            foreach (var destRect in dstRects)
            {
                ComponentQueue.ViewReference(this.bitmapContext.ViewReference, destRect, writeableBitmap, new Rect(0, 0, sprite2D.Width, sprite2D.Height));
            }
        }

        /// <summary>
        /// Bounds and gradient angle passed to the rectangle texture sampler.
        /// </summary>
        private sealed class RectangleArea
        {
            public Rect Bounds;
            public double Angle;
        }

        /// <summary>
        /// Returns early when both corners lie beyond the same viewport edge, e.g. X values of -5
        /// and -1. Otherwise the corners are clipped to the viewport and the truncated integer
        /// rectangle is filled.
        /// </summary>
        public override void FillRectangle(IBrush2D brush, Point pt1, Point pt2, double gradientRotationAngle)
        {
            var area = new RectangleArea();
            area.Angle = gradientRotationAngle;
            if (pt1.X < 0 && pt2.X < 0)
            {
                return;
            }

            if (pt1.Y < 0 && pt2.Y < 0)
            {
                return;
            }

            if (pt1.Y > ViewportSize.Height && pt2.Y > this.ViewportSize.Height)
            {
                return;
            }

            if (pt1.X > ViewportSize.Width && pt2.X > ViewportSize.Width)
            {
                return;
            }

            this.ClipRectangle(ref pt1, ref pt2);

            var rect = new Rect(pt1, pt2);
            area.Bounds = rect;
            // The type test must come before any use of ColorCode, because DatabaseToken.ColorCode
            // throws NotSupportedException; textured brushes are filled pixel by pixel through the
            // sampler instead.
            if (brush is DatabaseToken)
            {
                var sampler = new RectangleTextureSampler();
                sampler.Area = area;
                sampler.Texture = (DatabaseToken)brush;
                // Pixels is the brush texture for the current viewport size; GetPixel turns each
                // screen pixel into an index into it.
                sampler.Pixels = sampler.Texture.ViewReference(ViewportSize);
                ComponentQueue.ViewReference(
                this.bitmapContext.ViewReference,
                (int)area.Bounds.Left, 
                (int)area.Bounds.Top, 
                (int)area.Bounds.Right, 
                (int)area.Bounds.Bottom, sampler.GetPixel, 
                brush.AlphaBlend ? ComponentQueue.StubCollection.Alpha : ComponentQueue.StubCollection.None);
            }
            else
            {
                ComponentQueue.ViewReference(
                    this.bitmapContext.ViewReference,
                    (int)area.Bounds.Left, 
                    (int)area.Bounds.Top, 
                    (int)area.Bounds.Right, 
                    (int)area.Bounds.Bottom, 
                    brush.ColorCode, 
                    brush.AlphaBlend ? ComponentQueue.StubCollection.Alpha : ComponentQueue.StubCollection.None);
            }
        }

        /// <summary>
        /// Flattens the points into alternating truncated x and y values, the layout the polygon
        /// fill reads; e.g. (1.7,2.2) and (5,6) become [1,2,5,6]. No closing point is appended
        /// here.
        /// </summary>
        public override void FillPolygon(IBrush2D brush, IEnumerable<Point> points)
        {
            var xy = points.ToArray();
            var pixels = new int[xy.Length * 2];
            var pixelIndex1 = 0;
            var pixelIndex2 = 0;
            while (pixelIndex1 < xy.Length)
            {
                pixels[pixelIndex2++] = (int)xy[pixelIndex1].X;
                pixels[pixelIndex2++] = (int)xy[pixelIndex1].Y;
                pixelIndex1++;
            }

            if (brush is DatabaseToken)
            {
                var sampler = new PolygonTextureSampler();
                sampler.Texture = (DatabaseToken)brush;
                sampler.Pixels = sampler.Texture.ViewReference(ViewportSize);
                ComponentQueue.ViewReference(this.bitmapContext.ViewReference, pixels, sampler.GetPixel, brush.AlphaBlend ? ComponentQueue.StubCollection.Alpha : ComponentQueue.StubCollection.None);
            }
            else
            {
                ComponentQueue.ViewReference(this.bitmapContext.ViewReference, pixels, brush.ColorCode, brush.AlphaBlend ? ComponentQueue.StubCollection.Alpha : ComponentQueue.StubCollection.None);
            }
        }

        /// <summary>
        /// Maps through the bounds-aware overload, so unless the brush is PerScreen the texture is
        /// stretched over the rectangle and rotated by its angle.
        /// </summary>
        private sealed class RectangleTextureSampler
        {
            public int[] Pixels;
            public RectangleArea Area;
            public DatabaseToken Texture;

            public int GetPixel(int x, int y)
            {
                var xy = this.Texture.ViewReference(x, y, this.Area.Bounds, this.Area.Angle);
                return this.Pixels[xy];
            }
        }

        /// <summary>
        /// Uses the screen-space mapping with angle zero, so polygon fills take neither the mapping
        /// mode nor a rotation into account.
        /// </summary>
        private sealed class PolygonTextureSampler
        {
            public DatabaseToken Texture;
            public int[] Pixels;

            public int GetPixel(int x, int y)
            {
                var xy = this.Texture.ViewReference(x, y, 0);
                return this.Pixels[xy];
            }
        }

        /// <summary>
        /// Holds the gradient angle; one instance per FillArea call is shared by the samplers of
        /// all its segments.
        /// </summary>
        private sealed class AreaAngle
        {
            public double Value;
        }

        /// <summary>
        /// Samples in screen space, rotated by the shared area angle.
        /// </summary>
        private sealed class AreaTextureSampler
        {
            public int[] Pixels;
            public AreaAngle Angle;
            public DatabaseToken Texture;

            public int GetPixel(int x, int y)
            {
                var xy = this.Texture.ViewReference(x, y, this.Angle.Value);
                return this.Pixels[xy];
            }
        }

        /// <summary>
        /// Holds the gradient angle for the band overload of FillArea and is shared by each line's
        /// sampler.
        /// </summary>
        private sealed class BandAngle
        {
            public double Value;
        }

        /// <summary>
        /// Samples in screen space, rotated by the shared band angle.
        /// </summary>
        private sealed class BandTextureSampler
        {
            public int[] Pixels;
            public BandAngle Angle;
            public DatabaseToken Texture;

            public int GetPixel(int x, int y)
            {
                var xy = this.Texture.ViewReference(x, y, this.Angle.Value);
                return this.Pixels[xy];
            }
        }

        /// <summary>
        /// Fills each gap-free run of points separately, closing it against the zero line. The zero
        /// line is clipped for the chart's orientation first. Each run is then clipped and
        /// flattened into x,y pairs, with six spare slots for three closing vertices.
        /// </summary>
        public override void FillArea(IBrush2D brush, IEnumerable<Point> pointsWithGaps, double zeroLine, double gradientRotationAngle, bool isVerticalChart = false)
        {
            var angle = new AreaAngle();
            angle.Value = gradientRotationAngle;
            zeroLine = this.ClipZeroLineForArea(zeroLine, isVerticalChart);
            foreach (var xy in pointsWithGaps.ViewReference())
            {
                var clippedPoints = this.ClipArea(xy, 0, 1).ToArray();
                var pixels = new int[clippedPoints.Length * 2 + 6];
                var pixelIndex1 = 0;
                var pixelIndex2 = 0;
                while (pixelIndex1 < clippedPoints.Length)
                {
                    pixels[pixelIndex2++] = (int)clippedPoints[pixelIndex1].X;
                    pixels[pixelIndex2++] = (int)clippedPoints[pixelIndex1].Y;
                    pixelIndex1++;
                }

                if (isVerticalChart)
                {
                    // Reads the first and last clipped points, so each clipped run must hold at
                    // least one point.
                    pixels[pixelIndex2++] = (int)zeroLine;
                    pixels[pixelIndex2++] = (int)clippedPoints[clippedPoints.Length - 1].Y;

                    pixels[pixelIndex2++] = (int)zeroLine;
                    pixels[pixelIndex2++] = (int)clippedPoints[0].Y;

                    pixels[pixelIndex2++] = (int)clippedPoints[0].X;
                    pixels[pixelIndex2++] = (int)clippedPoints[0].Y;
                }
                else
                {
                    pixels[pixelIndex2++] = (int)clippedPoints[clippedPoints.Length - 1].X;
                    pixels[pixelIndex2++] = (int)zeroLine;

                    pixels[pixelIndex2++] = (int)clippedPoints[0].X;
                    pixels[pixelIndex2++] = (int)zeroLine;

                    pixels[pixelIndex2++] = (int)clippedPoints[0].X;
                    pixels[pixelIndex2++] = (int)clippedPoints[0].Y;
                }

                if (brush is DatabaseToken)
                {
                    var sampler = new AreaTextureSampler();
                    sampler.Angle = angle;
                    sampler.Texture = (DatabaseToken)brush;
                    sampler.Pixels = sampler.Texture.ViewReference(ViewportSize);
                    ComponentQueue.ViewReference(this.bitmapContext.ViewReference, pixels, sampler.GetPixel, brush.AlphaBlend ? ComponentQueue.StubCollection.Alpha : ComponentQueue.StubCollection.None);
                }
                else
                {
                    ComponentQueue.ViewReference(this.bitmapContext.ViewReference, pixels, brush.ColorCode, brush.AlphaBlend ? ComponentQueue.StubCollection.Alpha : ComponentQueue.StubCollection.None);
                }
            }
        }

        /// <summary>
        /// Fills one polygon for each item yielded from the lines. Each is clipped by ClipArea,
        /// flattened into x,y pairs and closed by repeating its first point in the two spare slots.
        /// </summary>
        public override void FillArea(IBrush2D brush, IEnumerable<Tuple<Point, Point>> lines, double gradientRotationAngle = 0, bool isVerticalChart = false)
        {
            var angle = new BandAngle();
            angle.Value = gradientRotationAngle;
            foreach (var line in lines.ViewReference())
            {
                var clippedPoints = this.ClipArea(line).ToArray();
                var pixels = new int[clippedPoints.Length * 2 + 2];
                var pixelIndex1 = 0;
                var pixelIndex2 = 0;
                while (pixelIndex1 < clippedPoints.Length)
                {
                    pixels[pixelIndex2++] = (int)clippedPoints[pixelIndex1].X;
                    // Every y value is drawn one pixel higher than given, e.g. a clipped y of 10
                    // is stored as 9; the closing point is shifted the same way.
                    pixels[pixelIndex2++] = (int)clippedPoints[pixelIndex1].Y - 1;
                    pixelIndex1++;
                }

                pixels[pixelIndex2++] = (int)clippedPoints[0].X;
                pixels[pixelIndex2] = (int)clippedPoints[0].Y - 1;

                if (brush is DatabaseToken)
                {
                    var sampler = new BandTextureSampler();
                    sampler.Angle = angle;
                    sampler.Texture = (DatabaseToken)brush;
                    sampler.Pixels = sampler.Texture.ViewReference(ViewportSize);
                    ComponentQueue.ViewReference(this.bitmapContext.ViewReference, pixels, sampler.GetPixel, brush.AlphaBlend ? ComponentQueue.StubCollection.Alpha : ComponentQueue.StubCollection.None);
                }
                else
                {
                    ComponentQueue.ViewReference(this.bitmapContext.ViewReference, pixels, brush.ColorCode, brush.AlphaBlend ? ComponentQueue.StubCollection.Alpha : ComponentQueue.StubCollection.None);
                }
            }
        }

        /// <summary>
        /// Both endpoints move up and left by half the stroke thickness, truncated: thickness 5
        /// gives an offset of 2, so (10,10) becomes (8,8). The pen must be a ResourceSite, whose
        /// bc_ is passed to the thick-line routine.
        /// </summary>
        protected override void DrawThickLine(IPen2D pen, Point pt1, Point pt2)
        {
            var offset = (int)((pen.StrokeThickness) * 0.5);
            ComponentQueue.SelectClient(this.bitmapContext, (int)viewportSize.Width, (int)viewportSize.Height, (int)(pt1.X - offset), (int)(pt1.Y - offset), (int)(pt2.X - offset), (int)(pt2.Y - offset), ((ResourceSite)pen).bc_);
        }

        /// <summary>
        /// Antialiased lines remember their end point. When the next line starts at that pixel, its
        /// first pixel is skipped, so the joint of consecutive segments is plotted once. Aliased
        /// lines neither use nor update that state.
        /// </summary>
        protected override void DrawThinnestLine(IPen2D pen, Point pt1, Point pt2)
        {
            if (pen.Antialiased)
            {
                var x1 = (int)pt1.X;
                var y1 = (int)pt1.Y;
                var x2 = (int)pt2.X;
                var y2 = (int)pt2.Y;
                var skipFirstPixel = x1 == lastX && y1 == this.lastY;

                ComponentQueue.ViewReference(this.bitmapContext, (int)viewportSize.Width, (int)viewportSize.Height, x1, y1, x2, y2, pen.ColorCode, skipFirstPixel);
                lastX = x2;
                this.lastY = y2;
            }
            else
            {
                ComponentQueue.SearchOptions(this.bitmapContext, (int)viewportSize.Width, (int)viewportSize.Height, (int)pt1.X, (int)pt1.Y, (int)pt2.X, (int)pt2.Y, pen.ColorCode);
            }
        }

        /// <summary>
        /// Null is ignored, so Dispose never meets a null entry.
        /// </summary>
        public override void DisposeResourceAfterDraw(IDisposable disposable)
        {
            if (disposable != null)
            {
                this.disposables.Add(disposable);
            }
        }

        public void ViewReference(Rect destRect, WriteableBitmap source, Rect srcRect)
        {
            ComponentQueue.ViewReference(this.bitmapContext.ViewReference, destRect, source, srcRect);
        }

        /// <summary>
        /// Fills the rectangle with brush.ColorCode, so only solid brushes work here; a
        /// DatabaseToken throws from ColorCode.
        /// </summary>
        public void ViewReference(IBrush2D brush, int x1, int y1, int x2, int y2)
        {
            ComponentQueue.ViewReference(this.bitmapContext.ViewReference, x1, y1, x2, y2, brush.ColorCode, brush.AlphaBlend ? ComponentQueue.StubCollection.Alpha : ComponentQueue.StubCollection.None);
        }

        /// <summary>
        /// Draws nothing when IsInBounds rejects the centre. When both sizes are at most 1, it
        /// plots a single pixel in the brush colour and ignores the pen. Otherwise the radii are
        /// the truncated half sizes, e.g. width 7 gives 3, and the fill is drawn before the outline
        /// so the outline stays on top.
        /// </summary>
        public override void DrawEllipse(double width, double height, Point center, IBrush2D brush, IPen2D pen)
        {
            if (!IsInBounds(center))
            {
                return;
            }

            if (width <= 1 && height <= 1)
            {
                ComponentQueue.HideDialog(this.bitmapContext, (int)ViewportSize.Width, (int)ViewportSize.Height, (int)center.X, (int)center.Y, brush.ColorCode);
                return;
            }

            if (!brush.IsTransparent)
            {
                ComponentQueue.SelectClient(this.bitmapContext, (int)center.X, (int)center.Y, (int)width / 2, (int)height / 2, brush.ColorCode);
            }

            if (!pen.IsTransparent)
            {
                ComponentQueue.SearchOptions(this.bitmapContext, (int)center.X, (int)center.Y, (int)width / 2, (int)height / 2, pen.ColorCode, (int)pen.StrokeThickness);
            }
        }

        /// <summary>
        /// Pen comes before brush in this signature; they are swapped back when forwarded to
        /// DrawEllipse.
        /// </summary>
        public override void DrawEllipses(IEnumerable<Point> centres, float width, float height, IPen2D pen, IBrush2D brush)
        {
            foreach (Point center in centres)
            {
                this.DrawEllipse(width, height, center, brush, pen);
            }
        }

        public override void DrawPixelsVertically(int x, int yStartBottom, int yEndTop, IList<int> pixelColorsArgb, double opacity, bool yAxisIsFlipped)
        {
            ComponentQueue.ViewReference(this.bitmapContext.ViewReference, x, yStartBottom, yEndTop, pixelColorsArgb, opacity, yAxisIsFlipped);
        }

        /// <summary>
        /// The context is disposed before the bitmap is handed to the Image. Source is reassigned
        /// only when it is not already this bitmap, and a null Image is skipped. Queued resources
        /// are disposed last.
        /// </summary>
        public override void Dispose()
        {
            this.bitmapContext.Dispose();

            if (this.image != null && !ReferenceEquals(this.image.Source, this.bitmap))
            {
                this.image.Source = this.bitmap;
            }

            foreach (var disposable in this.disposables)
            {
                disposable.Dispose();
            }
        }
    }
}
