/*
 * Draws chart primitives in software into a WriteableBitmap, through one BitmapContext that the
 * MethodScope constructor opens and that stays open until Dispose. There are two kinds of fill
 * brush. ProjectTree brushes pass their ColorCode straight to Function drawing calls. PathScope
 * brushes render any WPF Brush to a pixel array, keep that array, and then give each pixel its
 * colour by index lookup. Sprites are NetworkSet wrappers around a WriteableBitmap. Dispose closes
 * the context, points the Image at the bitmap if needed, and then disposes every resource queued
 * during drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

using Quasalia.Controls.SciChart.Rendering.Common;
using Image = System.Windows.Controls.Image;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Extension helpers that wrap a WriteableBitmap in a new BitmapContext; callers own the
    /// returned context and must dispose it.
    /// </summary>
    internal static class TreeNodeTree
    {
        internal static BitmapContext GetBitmapContext(this WriteableBitmap bmp)
        {
            return new BitmapContext(bmp);
        }

        /// <summary>
        /// Same as GetBitmapContext but forwards a DomainScope mode to the BitmapContext
        /// constructor; PathScope uses it with DomainScope.firstFont when reading back rendered
        /// brush pixels.
        /// </summary>
        internal static BitmapContext CopyBuilder(this WriteableBitmap bmp, DomainScope mode)
        {
            return new BitmapContext(bmp, mode);
        }
    }

    /// <summary>
    /// Render context bound to one bitmap for one draw pass; create it, issue draw calls, then
    /// Dispose it to publish the bitmap and release queued resources.
    /// </summary>
    internal class MethodScope : Quasalia.Controls.SciChart.Rendering.Common.RenderContextBase
    {
        /// <summary>
        /// Opened once in the constructor and shared by every draw method; its CopyBuilder member
        /// is what most Function calls receive as the drawing target.
        /// </summary>
        private readonly BitmapContext bitmapContext;
        private readonly Image image;
        private readonly WriteableBitmap writeableBitmap;
        private readonly System.Windows.Size viewportSize;
        /// <summary>
        /// Filled by DisposeResourceAfterDraw and emptied of meaning only in Dispose, where each
        /// entry is disposed after the bitmap context is closed.
        /// </summary>
        private readonly List<IDisposable> disposables = new List<IDisposable>();
        private readonly RenderOperationLayers layers = new RenderOperationLayers();
        private readonly DiskEditor textureMapper;
        /// <summary>
        /// Endpoint of the previous antialiased thin line; the -1 start means the first antialiased
        /// line never matches unless it really starts at (-1,-1).
        /// </summary>
        private int lastX = -1;
        private int lastY = -1;

        public MethodScope(Image image, WriteableBitmap writeableBitmap, System.Windows.Size viewportSize, DiskEditor textureMapper)
        {
            this.textureMapper = textureMapper;
            this.image = image;
            this.writeableBitmap = writeableBitmap;
            this.viewportSize = viewportSize;
            // The context is taken here rather than per draw call, so every drawing method writes
            // through the same open context.
            bitmapContext = this.writeableBitmap.GetBitmapContext();
        }

        public override RenderOperationLayers Layers
        {
            get
            {
                return layers;
            }
        }

        public override System.Windows.Size ViewportSize
        {
            get
            {
                return viewportSize;
            }
        }

        /// <summary>
        /// Blending defaults to on whenever the effective alpha is below opaque: A=255 with opacity
        /// 1.0 gives 255, not below 255, so no blending; opacity 0.5 gives 127.5, so blending is
        /// on. An explicit alphaBlend argument overrides this.
        /// </summary>
        public override IBrush2D CreateBrush(Color seriesColor, double opacity = 1.0, bool? alphaBlend = null)
        {
            return new ProjectTree(seriesColor,
                                         Function.CopyBuilder(opacity, seriesColor),
                                         alphaBlend ?? (((double)seriesColor.A) * (opacity) < 255.0));
        }

        /// <summary>
        /// Solid colour brushes reuse the plain colour path, so only non-solid brushes become
        /// PathScope texture brushes that need the texture mapper.
        /// </summary>
        public override IBrush2D CreateBrush(Brush brush, double opacity, TextureMappingMode textureMappingMode)
        {
            SolidColorBrush solidColorBrush = brush as SolidColorBrush;
            if (solidColorBrush != null)
            {
                return CreateBrush(solidColorBrush.Color, opacity);
            }
            return new PathScope(brush, textureMappingMode, textureMapper);
        }

        public override IPen2D CreatePen(Color seriesColor, bool antiAliasing, float strokeThickness, double opacity = 1.0, double[] strokeDashArray = null, PenLineCap strokeEndLineCap = PenLineCap.Round)
        {
            return new PageService(seriesColor,
                                   Function.CopyBuilder(opacity, seriesColor),
                                   strokeThickness,
                                   strokeEndLineCap,
                                   antiAliasing,
                                   opacity,
                                   strokeDashArray);
        }

        /// <summary>
        /// The sprite wraps whatever bitmap the texture mapper produces for the element; the draw
        /// methods below cast sprites back to NetworkSet, so sprites from any other ISprite2D type
        /// fail with InvalidCastException.
        /// </summary>
        public override ISprite2D CreateSprite(FrameworkElement fe)
        {
            return new NetworkSet(textureMapper.CopyBuilder(fe));
        }

        public override void Clear()
        {
            bitmapContext.CopyBuilder();
        }

        public override void DrawSprite(Point destPoint, ISprite2D sprite2D, Rect srcRect)
        {
            // The destination rectangle takes the sprite's own width and height at destPoint,
            // while srcRect selects the part of the sprite to copy.
            Function.CopyBuilder(bitmapContext.CopyBuilder, new Rect(destPoint.X, destPoint.Y, sprite2D.Width, sprite2D.Height), ((NetworkSet)sprite2D).CopyBuilder, srcRect);
        }

        public override void DrawSprites(IEnumerable<Point> points, ISprite2D sprite2D, Rect srcRect)
        {
            // One Rect is reused and only moved per point, so each copy has the sprite's full
            // size. For example, a 4x4 sprite at point (10,20) targets (10,20,4,4).
            Rect srctRect = new Rect(0.0, 0.0, sprite2D.Width, sprite2D.Height);
            WriteableBitmap copyBuilder = ((NetworkSet)sprite2D).CopyBuilder;
            foreach (var point in points)
            {
                srctRect.X = point.X;
                srctRect.Y = point.Y;
                Function.CopyBuilder(bitmapContext.CopyBuilder, srctRect, copyBuilder, srcRect);
            }
        }

        public override void DrawSprites(IEnumerable<Rect> dstRects, ISprite2D sprite2D)
        {
            WriteableBitmap copyBuilder = ((NetworkSet)sprite2D).CopyBuilder;
            foreach (var rect in dstRects)
            {
                // Each destination rectangle receives the whole sprite, from (0,0) to the sprite's
                // width and height, rather than a caller-chosen source region.
                Function.CopyBuilder(bitmapContext.CopyBuilder, rect, copyBuilder, new Rect(0.0, 0.0, sprite2D.Width, sprite2D.Height));
            }
        }

        public override void FillRectangle(IBrush2D brush, Point pt1, Point pt2, double gradientRotationAngle)
        {
            // These four checks drop the rectangle only when both corners lie beyond the same
            // viewport edge. A rectangle that straddles an edge goes on to ClipRectangle instead.
            if (pt1.X < 0.0 && pt2.X < 0.0)
            {
                return;
            }
            if (pt1.Y < 0.0 && pt2.Y < 0.0)
            {
                return;
            }
            if (pt1.Y > ViewportSize.Height && pt2.Y > ViewportSize.Height)
            {
                return;
            }
            if (pt1.X > ViewportSize.Width && pt2.X > ViewportSize.Width)
            {
                return;
            }
            ClipRectangle(ref pt1, ref pt2);

            // Coordinates are truncated to int when passed on, so a corner at 3.9 lands on pixel
            // 3.
            Rect srcRect = new Rect(pt1, pt2);
            PathScope pathScope = brush as PathScope;
            if (pathScope != null)
            {
                // Texture brushes are rendered at viewport size, and the lambda maps each pixel
                // through the brush's index lookup into that array. The rectangle's bounds matter
                // only for mappings other than firstFont.
                int[] gradientMap = pathScope.CopyBuilder(ViewportSize);
                Function.CopyBuilder(bitmapContext.CopyBuilder, (int)srcRect.Left, (int)srcRect.Top, (int)srcRect.Right, (int)srcRect.Bottom, (x, y) =>
                {
                    int wayPointIndex = pathScope.CopyBuilder(x, y, srcRect, gradientRotationAngle);
                    return gradientMap[wayPointIndex];
                }, (Function.PartitionAttribute)(brush.AlphaBlend ? 0 : 0x06));
                return;
            }
            Function.CopyBuilder(bitmapContext.CopyBuilder, (int)srcRect.Left, (int)srcRect.Top, (int)srcRect.Right, (int)srcRect.Bottom, brush.ColorCode, (Function.PartitionAttribute)(brush.AlphaBlend ? 0 : 0x06));
        }

        public override void FillPolygon(IBrush2D brush, IEnumerable<Point> points)
        {
            // Points are flattened into interleaved integer x,y pairs, so (1.7,2.2),(5,6) becomes
            // [1,2,5,6].
            Point[] pts = points.ToArray();
            int[] coords = new int[pts.Length * 2];
            for (int i = 0, n = 0; i < pts.Length; i++)
            {
                coords[n++] = (int)pts[i].X;
                coords[n++] = (int)pts[i].Y;
            }
            PathScope os = brush as PathScope;
            if (os != null)
            {
                int[] gradientMap = os.CopyBuilder(ViewportSize);
                Function.CopyBuilder(bitmapContext.CopyBuilder, coords, (x, y) =>
                {
                    // Polygon texture lookups always pass angle 0.0, so polygons never get a
                    // rotated gradient.
                    int wayPointIndex = os.CopyBuilder(x, y, 0.0);
                    return gradientMap[wayPointIndex];
                }, (Function.PartitionAttribute)(brush.AlphaBlend ? 0 : 0x06));
                return;
            }
            Function.CopyBuilder(bitmapContext.CopyBuilder, coords, brush.ColorCode, (Function.PartitionAttribute)(brush.AlphaBlend ? 0 : 0x06));
        }

        public override void FillArea(IBrush2D brush, IEnumerable<Point> pointsWithGaps, double zeroLine, double gradientRotationAngle, bool isVerticalChart = false)
        {
            // The zero line is clipped once, before the loop, and each group of points from
            // EnumerableExtensions.CopyBuilder becomes its own closed polygon.
            zeroLine = ClipZeroLineForArea(zeroLine, isVerticalChart);
            foreach (IEnumerable<Point> row in Quasalia.Controls.SciChart.Common.Extensions.EnumerableExtensions.CopyBuilder(pointsWithGaps))
            {
                Point[] points = ClipArea(row).ToArray();
                // Six extra slots hold three more vertices that close the polygon down to the zero
                // line and back to the first point.
                int[] coords = new int[points.Length * 2 + 6];
                for (int i = 0, n = 0; i < points.Length; i++)
                {
                    coords[n++] = (int)points[i].X;
                    coords[n++] = (int)points[i].Y;
                }
                // In a vertical chart the zero line is an x value; otherwise it is a y value.
                // Horizontal example: points (0,10),(5,20),(10,15) with zeroLine 30 get
                // (10,30),(0,30),(0,10) appended.
                if (isVerticalChart)
                {
                    coords[coords.Length - 6] = (int)zeroLine;
                    coords[coords.Length - 5] = (int)points[points.Length - 1].Y;
                    coords[coords.Length - 4] = (int)zeroLine;
                    coords[coords.Length - 3] = (int)points[0].Y;
                    coords[coords.Length - 2] = (int)points[0].X;
                    coords[coords.Length - 1] = (int)points[0].Y;
                }
                else
                {
                    coords[coords.Length - 6] = (int)points[points.Length - 1].X;
                    coords[coords.Length - 5] = (int)zeroLine;
                    coords[coords.Length - 4] = (int)points[0].X;
                    coords[coords.Length - 3] = (int)zeroLine;
                    coords[coords.Length - 2] = (int)points[0].X;
                    coords[coords.Length - 1] = (int)points[0].Y;
                }
                PathScope os = brush as PathScope;
                if (os != null)
                {
                    int[] gradientMap = os.CopyBuilder(ViewportSize);
                    Function.CopyBuilder(bitmapContext.CopyBuilder, coords, (x, y) =>
                    {
                        int wayPointIndex = os.CopyBuilder(x, y, gradientRotationAngle);
                        return gradientMap[wayPointIndex];
                    }, (Function.PartitionAttribute)(brush.AlphaBlend ? 0 : 0x06));
                    // Continue rather than return, so the remaining groups are still filled.
                    continue;
                }
                Function.CopyBuilder(bitmapContext.CopyBuilder, coords, brush.ColorCode, (Function.PartitionAttribute)(brush.AlphaBlend ? 0 : 0x06));
            }
        }

        /// <summary>
        /// Here each group of line segments is clipped into a point list and closed by repeating
        /// its first point, so two extra slots are enough.
        /// </summary>
        public override void FillArea(IBrush2D brush, IEnumerable<Tuple<Point, Point>> lines, double gradientRotationAngle = 0.0, bool isVerticalChart = false)
        {
            foreach (IEnumerable<Tuple<Point, Point>> lineList in Quasalia.Controls.SciChart.Common.Extensions.EnumerableExtensions.CopyBuilder(lines))
            {
                Point[] points = ClipArea(lineList).ToArray();
                int[] coords = new int[2 * points.Length + 2];
                for (int i = 0, n = 0; i < points.Length; i++)
                {
                    coords[n++] = (int)points[i].X;
                    // -1 to fix a gap under Area fill
                    coords[n++] = (int)points[i].Y - 1;
                }
                // The closing vertex carries the same -1 y shift as the others, so the last edge
                // matches the first vertex exactly.
                coords[coords.Length - 2] = (int)points[0].X;
                coords[coords.Length - 1] = (int)points[0].Y - 1;

                PathScope os = brush as PathScope;
                if (os != null)
                {
                    int[] gradientMap = os.CopyBuilder(ViewportSize);
                    Function.CopyBuilder(bitmapContext.CopyBuilder, coords, (x, y) =>
                    {
                        int wayPointIndex = os.CopyBuilder(x, y, gradientRotationAngle);
                        return gradientMap[wayPointIndex];
                    }, (Function.PartitionAttribute)(brush.AlphaBlend ? 0 : 0x06));
                    continue;
                }
                Function.CopyBuilder(bitmapContext.CopyBuilder, coords, brush.ColorCode, (Function.PartitionAttribute)(brush.AlphaBlend ? 0 : 0x06));
            }
        }

        protected override void DrawThickLine(IPen2D pen, Point pt1, Point pt2)
        {
            // Both endpoints are moved up and left by half the stroke width, truncated. A
            // thickness of 5 gives cap 2, so (10,10)-(20,10) is passed as (8,8)-(18,8).
            int cap = (int)(pen.StrokeThickness * 0.5);
            Function.JoinControl(bitmapContext, (int)viewportSize.Width, (int)viewportSize.Height, (int)(pt1.X - cap), (int)(pt1.Y - cap), (int)(pt2.X - cap), (int)(pt2.Y - cap),
                ((PageService)pen).bc_);
        }

        protected override void DrawThinnestLine(IPen2D pen, Point pt1, Point pt2)
        {
            if (pen.Antialiased)
            {
                int x0 = (int)pt1.X, y0 = (int)pt1.Y, x1 = (int)pt2.X, y1 = (int)pt2.Y;
                // Tells Function whether this line continues from the previous antialiased line's
                // endpoint. For (0,0)-(10,5) followed by (10,5)-(20,0), the second call passes
                // true.
                bool use_prev_pt0 = x0 == lastX && y0 == lastY;
                Function.CopyBuilder(bitmapContext, (int)viewportSize.Width, (int)viewportSize.Height, x0, y0, x1, y1, pen.ColorCode, use_prev_pt0);
                lastX = x1;
                lastY = y1;
            }
            else
            {
                // The non-antialiased path leaves lastX/lastY untouched, so an aliased line
                // between two antialiased lines does not break the continuity check.
                Function.BuildMenuItem(bitmapContext, (int)viewportSize.Width, (int)viewportSize.Height, (int)pt1.X, (int)pt1.Y, (int)pt2.X, (int)pt2.Y, pen.ColorCode);
            }
        }

        public override void DisposeResourceAfterDraw(IDisposable disposable)
        {
            // Null is ignored, so callers may pass optional resources without checking them.
            if (disposable != null)
            {
                disposables.Add(disposable);
            }
        }

        /// <summary>
        /// Copies a region of another bitmap into this context's target, in the same way DrawSprite
        /// does but without a NetworkSet wrapper.
        /// </summary>
        public void CopyBuilder(Rect destRect, WriteableBitmap sourceBitmap, Rect sourceRect)
        {
            Function.CopyBuilder(bitmapContext.CopyBuilder, destRect, sourceBitmap, sourceRect);
        }

        /// <summary>
        /// Fills an integer rectangle with the brush's ColorCode, with no viewport check and no
        /// clipping, unlike FillRectangle.
        /// </summary>
        public void CopyBuilder(IBrush2D brush, int x1, int y1, int x2, int y2)
        {
            Function.CopyBuilder(bitmapContext.CopyBuilder, x1, y1, x2, y2, brush.ColorCode, (Function.PartitionAttribute)(brush.AlphaBlend ? 0 : 0x06));
        }

        public override void DrawEllipse(double width, double height, Point center, IBrush2D brush, IPen2D pen)
        {
            // Ellipses whose centre is out of bounds are skipped whole, even if part of them would
            // be visible.
            if (!IsInBounds(center))
            {
                return;
            }

            // Ellipses of at most 1x1 are drawn as a single pixel in the brush colour, and the pen
            // is ignored.
            if (width <= 1.0 && height <= 1.0)
            {
                Function.ShowOptions(bitmapContext, (int)ViewportSize.Width, (int)ViewportSize.Height, (int)center.X, (int)center.Y, brush.ColorCode);
                return;
            }

            // Fill comes before outline, so the pen stroke is drawn over the fill. The radii are
            // computed as (int)width/2, so a width of 7.9 becomes 7 and then radius 3.
            if (!brush.IsTransparent)
            {
                Function.JoinControl(bitmapContext, (int)center.X, (int)center.Y, (int)width / 2, (int)height / 2, brush.ColorCode);
            }
            if (!pen.IsTransparent)
            {
                Function.BuildMenuItem(bitmapContext, (int)center.X, (int)center.Y, (int)width / 2, (int)height / 2, pen.ColorCode, (int)pen.StrokeThickness);
            }
        }

        public override void DrawEllipses(IEnumerable<Point> centres, float width, float height, IPen2D pen, IBrush2D brush)
        {
            foreach (var ellipse in centres)
            {
                // The pen and brush arguments arrive in the opposite order from DrawEllipse's
                // parameters and are swapped back here.
                DrawEllipse(width, height, ellipse, brush, pen);
            }
        }

        public override void DrawPixelsVertically(int x, int yStartBottom, int yEndTop, IList<int> pixelColorsArgb, double opacity, bool yAxisIsFlipped)
        {
            Function.CopyBuilder(bitmapContext.CopyBuilder, x, yStartBottom, yEndTop, pixelColorsArgb, opacity, yAxisIsFlipped);
        }

        public override void Dispose()
        {
            // The bitmap context is closed before the Image source is set and before the queued
            // resources are disposed.
            bitmapContext.Dispose();

            if (image != null)
            {
                // The source is assigned only when it differs, so an Image already showing this
                // bitmap is not reassigned.
                if (!ReferenceEquals(image.Source, writeableBitmap))
                {
                    image.Source = writeableBitmap;
                }
            }

            foreach (IDisposable disposable in disposables)
            {
                disposable.Dispose();
            }
        }
    }

    /// <summary>
    /// Sprite backed by a WriteableBitmap whose pixel size is captured once at construction; its
    /// Dispose releases nothing.
    /// </summary>
    internal class NetworkSet : Quasalia.Controls.SciChart.Rendering.Common.ISprite2D, IDisposable
    {
        private readonly WriteableBitmap bitmap;
        private float width;
        private float height;

        public NetworkSet(WriteableBitmap bitmap)
        {
            this.bitmap = bitmap;
            this.Width = this.bitmap.PixelWidth;
            this.Height = this.bitmap.PixelHeight;
        }

        public WriteableBitmap CopyBuilder
        {
            get
            {
                return bitmap;
            }
        }

        public void Dispose()
        {
        }

        public float Width
        {
            get
            {
                return width;
            }

            private set
            {
                width = value;
            }
        }

        public float Height
        {
            get
            {
                return height;
            }

            private set
            {
                height = value;
            }
        }
    }

    /// <summary>
    /// Texture brush that renders a WPF Brush to pixel arrays and maps drawing coordinates to
    /// indices in them. Both the ARGB and the BGRA cache set the same textureSize, and every index
    /// method reads it.
    /// </summary>
    internal class PathScope : Quasalia.Controls.SciChart.Rendering.Common.IBrush2D, IDisposable
    {
        private int[] argbPixels;
        private byte[] bgraBytes;
        private readonly Brush brush;
        private Size textureSize = Size.Empty;
        private readonly TextureMappingMode mappingMode;
        private readonly DiskEditor textureMapper;

        private Color color;
        private bool isTransparent;

        public PathScope(Brush brush, TextureMappingMode mappingMode, DiskEditor textureMapper)
        {
            if (textureMapper == null)
            {
                // Only textureMapper is checked here; the brush is passed on as given to
                // QueueEventArgs and the texture rendering.
                throw new ArgumentNullException();
            }
            IsTransparent = QueueEventArgs.CopyBuilder(brush);
            this.textureMapper = textureMapper;
            this.mappingMode = mappingMode;
            this.brush = brush;
            color = QueueEventArgs.bnq(this.brush);
        }

        public Color Color
        {
            get
            {
                return color;
            }
        }

        public int ColorCode
        {
            get
            {
                // Texture brushes have no single colour, so the fill methods test for PathScope
                // before they reach ColorCode.
                throw new NotSupportedException();
            }
        }

        public bool AlphaBlend
        {
            get
            {
                // Always true, so every texture fill passes blend flag 0.
                return true;
            }
        }

        public bool IsTransparent
        {
            get
            {
                return isTransparent;
            }

            private set
            {
                isTransparent = value;
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Return array of ARGB colors
        /// </summary>
        public int[] CopyBuilder(System.Windows.Size size)
        {
            // && binds before ||, so the array is rebuilt when it is missing, or when the mapping
            // is firstFont and the size has changed. With any other mapping the first array is
            // kept for every later size.
            if (argbPixels == null || mappingMode == TextureMappingMode.firstFont && textureSize != size)
            {
                // The texture mapper is asked first; only a null result leads to rendering the
                // brush here, and the rendered pixels are then handed back to the mapper with the
                // same size and brush.
                argbPixels = textureMapper.bwa(size, brush);
                if (argbPixels == null)
                {
                    // The brush fills an off-screen Rectangle of the requested size, which
                    // ToolbarLoader turns into a bitmap before its pixels are read back.
                    Rectangle r = new Rectangle
                    {
                        Width = size.Width,
                        Height = size.Height,
                        Fill = brush
                    };
                    ToolbarLoader.CopyBuilder((UIElement)r);
                    WriteableBitmap bitmap = ToolbarLoader.JoinControl(r, (int)size.Width, (int)size.Height);
                    // One int per pixel; a 100x50 size gives 5000 entries.
                    argbPixels = new int[bitmap.PixelWidth * bitmap.PixelHeight];
                    BitmapContext cc = TreeNodeTree.CopyBuilder(bitmap, DomainScope.firstFont);
                    try
                    {
                        unsafe
                        {
                            fixed (int* pixels = argbPixels)
                            {
                                FunctionDictionary.CopyInts(cc.CopyBuilder, pixels, bitmap.PixelWidth * bitmap.PixelHeight);
                            }
                        }
                    }
                    finally
                    {
                        // Disposed in finally, so the context is released even if the pixel copy
                        // throws.
                        cc.Dispose();
                    }
                    textureMapper.CopyBuilder(size, brush, argbPixels);
                }
                // Recorded after both the mapper path and the render path, so the index methods
                // always use the size of the last array built.
                textureSize = size;
            }
            return argbPixels;
        }

        private void ClampToTexture(ref int thisX, ref int thisY, double angle)
        {
            // With a non-zero angle the point is rotated about the texture centre in coordinates
            // normalised by width and height, with the angle in radians. Example: width 100,
            // height 50, point (75,25), angle pi/2 gives x 0.25, y 0, and the result is (50,37).
            int width = (int)textureSize.Width, height = (int)textureSize.Height;

            if (angle != 0.0)
            {
                int midX = width / 2, midY = height / 2;
                double x = (double)(thisX - midX) / width;
                double y = (double)(thisY - midY) / height;
                double xy1 = x * Math.Cos(angle) - y * Math.Sin(angle);
                double xy2 = x * Math.Sin(angle) + y * Math.Cos(angle);
                thisX = midX + (int)(xy1 * width);
                thisY = midY + (int)(xy2 * height);
            }

            // Results are then clamped to the texture, so any input, rotated or not, yields a
            // valid index.
            if (thisX >= width)
                thisX = width - 1;
            else if (thisX < 0)
                thisX = 0;

            if (thisY >= height)
                thisY = height - 1;
            else if (thisY < 0)
                thisY = 0;
        }

        /// <summary>
        /// Row-major index: with texture width 100, point (3,2) gives 2*100+3 = 203.
        /// </summary>
        public int CopyBuilder(int x, int y, double angle)
        {
            ClampToTexture(ref x, ref y, angle);
            return y * (int)textureSize.Width + x;
        }

        public int CopyBuilder(int x, int y, Rect bounds, double angle)
        {
            // firstFont textures are built at viewport size, so raw pixel coordinates index them
            // directly and the bounds are ignored.
            if (mappingMode == TextureMappingMode.firstFont)
            {
                return CopyBuilder(x, y, angle);
            }
            int width = (int)textureSize.Width, height = (int)textureSize.Height;
            // Otherwise the position is taken relative to the bounds and scaled to the texture.
            // With bounds Left 10 and Width 40, x=30 gives 0.5, which is column 50 of a 100-wide
            // texture.
            double relX = (x - bounds.Left) / bounds.Width;
            double relY = (y - bounds.Top) / bounds.Height;

            int thisX = (int)(relX * width), thisY = (int)(relY * height);
            ClampToTexture(ref thisX, ref thisY, angle);
            return thisY * width + thisX;
        }

        /// <summary>
        /// Return array of B G R A bytes
        /// </summary>
        public byte[] bwh(System.Windows.Size size)
        {
            // Same rebuild rule as the ARGB array, but this cache is kept separately, and its
            // bytes come from its own textureMapper call.
            if (bgraBytes == null || mappingMode == TextureMappingMode.firstFont && textureSize != size)
            {
                bgraBytes = textureMapper.CopyBuilder(size, brush);
                if (bgraBytes == null)
                {
                    Rectangle r = new Rectangle
                    {
                        Width = size.Width,
                        Height = size.Height,
                        Fill = brush
                    };
                    ToolbarLoader.CopyBuilder((UIElement)r);
                    WriteableBitmap bitmap = ToolbarLoader.JoinControl(r, (int)size.Width, (int)size.Height);
                    // Four bytes per pixel; 100x50 gives 20000 bytes.
                    bgraBytes = new byte[bitmap.PixelWidth * bitmap.PixelHeight * 4];
                    BitmapContext cc = TreeNodeTree.CopyBuilder(bitmap, DomainScope.firstFont);
                    try
                    {
                        unsafe
                        {
                            fixed (byte* pixels = bgraBytes)
                            {
                                // Raw bytes are copied one at a time from the context's pixel
                                // buffer in memory order.
                                byte* s = (byte*)cc.CopyBuilder;
                                for (int i = 0; i < bgraBytes.Length; i++)
                                {
                                    pixels[i] = s[i];
                                }
                            }
                        }
                    }
                    finally
                    {
                        cc.Dispose();
                    }
                    // Undo premultiplied alpha
                    {
                        {
                            for (int i = 0; i < bgraBytes.Length; i += 4)
                            {
                                // Alpha is at least 1 so a transparent pixel never divides by
                                // zero; its zero channels stay zero. Example: blue 64 with alpha
                                // 128 becomes 64*255/128 = 127.
                                int alpha = Math.Max((int)bgraBytes[i + 3], 1);
                                bgraBytes[i + 2] = (byte)((bgraBytes[i + 2] * 255) / alpha);
                                bgraBytes[i + 1] = (byte)((bgraBytes[i + 1] * 255) / alpha);
                                bgraBytes[i + 0] = (byte)((bgraBytes[i + 0] * 255) / alpha);
                            }
                        }
                    }
                    textureMapper.CopyBuilder(size, brush, bgraBytes);
                }
                textureSize = size;
            }
            return bgraBytes;
        }

        public int JoinControl(int x, int y, Rect bounds, double angle)
        {
            // Scales a pixel index to a byte offset into the BGRA array, because each pixel takes
            // four bytes: pixel 203 starts at byte 812.
            return CopyBuilder(x, y, bounds, angle) * 4;
        }

        public int JoinControl(int x, int y, double angle)
        {
            return CopyBuilder(x, y, angle) * 4;
        }
    }
}
