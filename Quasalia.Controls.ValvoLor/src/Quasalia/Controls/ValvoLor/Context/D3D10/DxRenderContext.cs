/*
 * Records the 2D and 3D drawing calls of one frame into render buffers held by the
 * Direct3D10Renderer singleton, and submits them when disposed. The constructor points the
 * renderer at the image's color and depth targets, clears, sets the viewport and begins every
 * buffer. Each 2D draw goes to one buffer, and unless primitive caching is on, moving to a
 * different buffer first ends and restarts the previous one so output keeps call order. Nested
 * path contexts build line and polygon paths into the lines and polygons buffers. Dispose ends all
 * buffers, calls FillSource on the image and only then disposes the resources queued for after the
 * draw.
 */
namespace Quasalia.Controls.ValvoLor.Context.D3D10
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;

    using Quasalia.Controls.SciChart.Common.Extensions;
    using Quasalia.Controls.SciChart.Rendering;
    using Quasalia.Controls.SciChart.Rendering.Common;
    using Quasalia.Controls.ValvoLor.Context.D3D10.RenderBuffers;
    using Quasalia.Controls.ValvoLor.Engine2D;
    using Quasalia.Controls.ValvoLor.Engine2D.Data;
    using Quasalia.Controls.ValvoLor.Engine2D.Drawables;
    using Quasalia.Controls.ValvoLor.Rendering;
    using Quasalia.Controls.ValvoLor.Rendering.CsScanConversion;
    using Quasalia.Controls.ValvoLor.Visuals.RenderableSeries;

    using Device = SharpDX.Direct3D9.Device;
    using Line = SharpDX.Direct3D9.Line;
    using RenderState = SharpDX.Direct3D9.RenderState;
    using Sprite = SharpDX.Direct3D9.Sprite;

    internal class DxRenderContext : RenderContextBase, IRenderContext3D, IDisposable
    {
        /// <summary>
        /// Taken once from the image's target width and height in the constructor; fed to the
        /// camera, the line shaders and the dash splitter.
        /// </summary>
        private Size _viewportSize;
        
        private readonly Direct3D10Image _direct3D10Image;

        /// <summary>
        /// Objects still referenced by queued primitives; they are disposed in Dispose only after
        /// every buffer has ended and the image has been filled.
        /// </summary>
        private readonly List<IDisposable> _resourcesToDisposeAfterDraw = new List<IDisposable>();

        private readonly RenderOperationLayers _renderLayers = new RenderOperationLayers();

        /// <summary>
        /// Frame number given to each sprite created by this context.
        /// </summary>
        private readonly long _frameIndex;

        private readonly Direct3D10LinesRenderBuffer _linesBuffer;

        private readonly Direct3D10PolygonsRenderBuffer _polygonsBuffer;

        private readonly Direct3D10GammaSeriesRenderBuffer _gammaSeriesBuffer;

        private readonly Direct3D10SpritesRenderBuffer _spritesBuffer;

        private readonly Direct3D10EllipsesRenderBuffer _ellipsesBuffer;

        private readonly Direct3D10PixelsRenderBuffer _pixelsBuffer;

        private readonly Direct3D10MeshRenderBuffer _meshBuffer;

        /// <summary>
        /// Buffer that received the last draw while caching was off; a draw that targets another
        /// buffer ends and restarts this one first.
        /// </summary>
        private Direct3D10RenderContextBuffer _currContextBuffer;

        /// <summary>
        /// Pen of the last ellipse draw; a different pen reference also forces a flush of the
        /// current buffer.
        /// </summary>
        private IPen2D _currPen;

        /// <summary>
        /// Filled in the constructor in a fixed order, and Dispose ends the buffers in that same
        /// order.
        /// </summary>
        private readonly List<Direct3D10RenderContextBuffer> _renderBuffers = new List<Direct3D10RenderContextBuffer>();

        private ICamera _camera;

        /// <summary>
        /// When true, CheckSubmitBuffer returns at once, so draws aimed at different buffers pile
        /// up without intermediate flushes.
        /// </summary>
        private bool _bPrimitvesCachingEnabled;

        private void WriteToDebug(String format, params object[] args)
        {
        }

        /// <summary>
        /// The buffers are shared renderer members, so each new context resets their back-reference
        /// and begins them again; only one context should be drawing at a time.
        /// </summary>
        public DxRenderContext(Direct3D10Image direct3D10Image, long frameIndex)
        {
            _frameIndex = frameIndex;
            _direct3D10Image = direct3D10Image;
            _viewportSize = new Size(_direct3D10Image.TargetWidth, _direct3D10Image.TargetHeight);
         
            Direct3D10Renderer.Instance.SetColorTarget(_direct3D10Image.ColorTargetView);
            Direct3D10Renderer.Instance.SetDepthTarget(_direct3D10Image.DepthStencilView);
            // Clears with the image's own clear color, unlike Clear(), which clears to transparent
            // black.
            Direct3D10Renderer.Instance.Clear(_direct3D10Image.ClearColor);

            Direct3D10Renderer.Instance.SetViewPort(0, 0, _direct3D10Image.TargetWidth, _direct3D10Image.TargetHeight);

            _linesBuffer = Direct3D10Renderer.Instance._renderLinesBuffer;
            _polygonsBuffer = Direct3D10Renderer.Instance._renderPolygonsBuffer;
            _spritesBuffer = Direct3D10Renderer.Instance._renderSpritesBuffer;
            _ellipsesBuffer = Direct3D10Renderer.Instance._renderEllipsesBuffer;
            _pixelsBuffer = Direct3D10Renderer.Instance._renderPixelsBuffer;
            _meshBuffer = Direct3D10Renderer.Instance._renderMeshBuffer;
            _gammaSeriesBuffer = Direct3D10Renderer.Instance._gammaSeriesBuffer;
            
            _renderBuffers.Clear();
            _renderBuffers.Add(_spritesBuffer);
            _renderBuffers.Add(_polygonsBuffer);
            _renderBuffers.Add(_gammaSeriesBuffer);
            _renderBuffers.Add(_linesBuffer);
            _renderBuffers.Add(_ellipsesBuffer);
            _renderBuffers.Add(_pixelsBuffer);
            _renderBuffers.Add(_meshBuffer);

            // Each buffer has to point back to this context before Begin, so that anything it
            // records belongs to this frame's context.
            foreach (var renderBuffer in _renderBuffers)
            {
                renderBuffer._context = this;
                renderBuffer.Begin();
            }
        }

        #region RenderContextBase Overridden methods

        public override RenderOperationLayers Layers
        {
            get { return _renderLayers; }
        }

        public override Size ViewportSize
        {
            get { return _viewportSize; }
        }

        public override void Clear()
        {
            Direct3D10Renderer.Instance.Clear(new SharpDX.Color4(0f, 0f, 0f, 0f));
        }

        /// <summary>
        /// The alphaBlend argument is not used; the brush is always created with true as its third
        /// argument.
        /// </summary>
        public override IBrush2D CreateBrush(Color color, double opacity = 1, bool? alphaBlend = null)
        {
            return new Brush2D(color, opacity, true);
        }

        /// <summary>
        /// A null brush becomes a fully transparent color brush, a SolidColorBrush becomes a color
        /// brush with the given opacity, and any other brush becomes a texture brush tied to this
        /// image and the mapping mode.
        /// </summary>
        public override IBrush2D CreateBrush(Brush brush, double opacity, TextureMappingMode mappingMode)
        {
            if (brush == null)
            {
                return CreateBrush(Color.FromArgb(0, 0, 0, 0));
            }

            if (brush is SolidColorBrush)
            {
                var solidColorBrush = brush as SolidColorBrush;
                return CreateBrush(solidColorBrush.Color, opacity);
            }
            
            return new TextureBrush(this, brush, _direct3D10Image, mappingMode);
        }

        public override void FillRectangle(IBrush2D brush, Point pt1, Point pt2, double gradientRotationAngle = 0.0)
        {
            CheckSubmitBuffer(_polygonsBuffer);
            _polygonsBuffer.FillRectangle(brush, pt1, pt2, gradientRotationAngle);
        }

        public override void FillArea(IBrush2D brush, IEnumerable<Tuple<Point, Point>> lines, bool isVerticalChart = false, double gradientRotationAngle = 0d)
        {
            CheckSubmitBuffer(_polygonsBuffer);
            _polygonsBuffer.FillArea(brush, lines, gradientRotationAngle, isVerticalChart);
        }

        public override IPen2D CreatePen(Color color, bool antiAliasing, float strokeThickness,
            double opacity = 1.0, double[] strokeDashArray = null,
            PenLineCap strokeEndLineCap = PenLineCap.Round)
        {
            var res = new Pen2D(color, antiAliasing, strokeThickness, opacity, strokeDashArray);
            return res;
        }

        public IFont3D CreateFont(FontFamily family, int size)
        {
            // The family's string form is used as the font name.
            return new Font3D(family.ToString(), size);
        }

        /// <summary>
        /// Turning caching on ends and restarts the current buffer, so whatever was drawn before is
        /// submitted ahead of the cached primitives. Turning it off flushes nothing, and the
        /// current buffer is still whichever one was current before caching started.
        /// </summary>
        public override void SetPrimitvesCachingEnabled(bool bEnabled)
        {
            if (bEnabled == _bPrimitvesCachingEnabled)
                return;

            _bPrimitvesCachingEnabled = bEnabled;

            if (_currContextBuffer != null && _bPrimitvesCachingEnabled)
            {
                _currContextBuffer.End();
                _currContextBuffer.Begin();
            }
        }

        public override void DisposeResourceAfterDraw(IDisposable disposable)
        {
            // Null is ignored, so callers may pass an optional resource without checking it.
            if (disposable == null)
                return;
            _resourcesToDisposeAfterDraw.Add(disposable);
        }

        #region Drawing Bitmaps, Texts, Ellipses, Points etc.

        public override void DrawPixelsVertically(int x, int yStartBottom, int yEndTop,
            IList<int> pixelColorsArgb, double opacity, bool yAxisIsFlipped)
        {
            CheckSubmitBuffer(_pixelsBuffer);
            _pixelsBuffer.DrawPixelsVertically(x, yStartBottom, yEndTop, pixelColorsArgb, opacity, yAxisIsFlipped);
        }

        public override ISprite2D CreateSprite(FrameworkElement fe)
        {
            return new Sprite2D(fe, _direct3D10Image, _frameIndex);
        }

        public override void DrawSprite(ISprite2D sprite2D, Rect srcRect, Point destPoint)
        {
            // Wraps the single destination in a one-element array so both overloads share the same
            // sprite buffer path.
            DrawSprites(sprite2D, srcRect, new Point[] { destPoint });
        }

        public override void DrawSprites(ISprite2D sprite2D, Rect srcRect, IEnumerable<Point> points)
        {
            CheckSubmitBuffer(_spritesBuffer);
            _spritesBuffer.DrawSprites(points, sprite2D, srcRect);
        }

        public override void DrawSprites(ISprite2D sprite2D, IEnumerable<Rect> dstRects)
        {
            CheckSubmitBuffer(_spritesBuffer);
            _spritesBuffer.DrawSprites(dstRects, sprite2D);
        }

        public override void DrawEllipse(IPen2D strokePen, IBrush2D fillBrush, Point center, double width, double height)
        {
            CheckSubmitBuffer(_ellipsesBuffer, strokePen);
            _ellipsesBuffer.DrawEllipse(width, height, center, fillBrush, strokePen);
        }

        public override void DrawEllipses(IPen2D strokePen, IBrush2D fillBrush, IEnumerable<Point> centres, double width, double height)
        {
            CheckSubmitBuffer(_ellipsesBuffer, strokePen);
            // Width and height are narrowed to float for the ellipse buffer, whereas the
            // single-ellipse overload passes doubles.
            _ellipsesBuffer.DrawEllipses((float)width, (float)height, centres, fillBrush, strokePen);
        }
        
        #endregion

        #endregion

        #region Draw Line or Polygon

        public override IPathDrawingContext BeginLine(IPen2D pen, double startX, double startY)
        {
            // The pen must be a Pen2D because of the cast; the line context moves to the lines
            // buffer as soon as it is created.
            return new DxLineDrawingContext((Pen2D)pen, this, startX, startY);
        }

        public override IPathDrawingContext BeginPolygon(IBrush2D brush, double startX, double startY, double gradientRotationAngle = 0)
        {
            // Unlike the line context, the fill context picks the polygons buffer only in End,
            // after all points have been collected.
            return new DxFillDrawingContext(brush, this, startX, startY) { GradientRotationAngle = gradientRotationAngle };
        }

        #endregion

        #region IRenderContext3D Implementation

        /// <summary>
        /// Called by the <see cref="T:Quasalia.Controls.ValvoLor.Visuals.ValvoLorSurface"/> before rendering of the scene starts
        /// </summary>
        public void BeginScene()
        {
            var direct3D9Device = Direct3D10Renderer.Instance._dx9Device;
            // Direct3D 9 draws such as DrawText must fall between this call and EndScene on the
            // same device.
            direct3D9Device.BeginScene();
        }

        /// <summary>
        /// Called by the <see cref="T:Quasalia.Controls.ValvoLor.Visuals.ValvoLorSurface"/> after rendering of the scene ended
        /// </summary>
        public void EndScene()
        {
            var direct3D9Device = Direct3D10Renderer.Instance._dx9Device;
            direct3D9Device.EndScene();
        }

        public void DrawLine(IPen2D pen, SharpDX.Vector3 pt1, SharpDX.Vector3 pt2)
        {
            // Writes straight to the mesh buffer without CheckSubmitBuffer, so it neither flushes
            // nor changes the current buffer; the mesh grid calls below behave the same way.
            _meshBuffer.DrawLine(pt1, pt2, pen);
        }

        public void SetCamera(ICamera camera)
        {
            // Depth testing is off while the matrices are replaced and turned back on at the end,
            // so only geometry drawn after this call is depth-tested.
            Direct3D10Renderer.Instance.SetDepthTestEnabled(false);
            // Pops the world matrix pushed at the end of the previous SetCamera call, so repeated
            // calls push and pop in pairs on the renderer's stack.
            Direct3D10Renderer.Instance.PopMatrix();
            
            _camera = camera;
            // The viewport size is truncated to whole pixels, e.g. 800.6 by 600.2 becomes 800 by
            // 600.
            _camera.Update((int)_viewportSize.Width, (int)_viewportSize.Height);

            Direct3D10Renderer.Instance.SetMatrixMode(eMatrixMode.View);
            Direct3D10Renderer.Instance.SetViewMatrix(_camera.ViewMatrix);
            Direct3D10Renderer.Instance.SetProjectionMatrix(_camera.ProjectionMatrix);
            // Later matrix operations apply to the world matrix, starting from the entry pushed on
            // the next line.
            Direct3D10Renderer.Instance.SetMatrixMode(eMatrixMode.World);
            Direct3D10Renderer.Instance.PushMatrix();
            Direct3D10Renderer.Instance.SetDepthTestEnabled(true);
        }

        private void DrawAxis()
        {
            var direct3D9Device = Direct3D10Renderer.Instance._dx9Device;

            direct3D9Device.VertexFormat = SharpDX.Direct3D9.VertexFormat.Position | SharpDX.Direct3D9.VertexFormat.Diffuse;
            // Six vertices listed as pairs, each pair running from the origin 100 units along one
            // axis, for a line list.
            SimpleVertex[] v = 
            {
                new SimpleVertex(0, 0, 0, 0xffff0000),
                new SimpleVertex(100, 0, 0, 0xffff0000),
                new SimpleVertex(0,  0, 0, 0xff00ff00),
                new SimpleVertex(0, 100, 0, 0xff00ff00),
                new SimpleVertex(0,  0, 0, 0xff0000ff),
                new SimpleVertex(0, 0, 100, 0xff0000ff),
            };

            SharpDX.Vector3[] v1 = new[]
            {
                new SharpDX.Vector3(0, 0, 0),
                new SharpDX.Vector3(100, 0, 0),
                new SharpDX.Vector3(0, 0, 0), new SharpDX.Vector3(0, 100, 0),
                new SharpDX.Vector3(0, 0, 0), new SharpDX.Vector3(0, 0, 100),
            };

            // Colors come from the vertex diffuse color with lighting off, so the lines show their
            // stored colors unshaded.
            direct3D9Device.SetRenderState(RenderState.ColorVertex, true);
            direct3D9Device.SetRenderState(RenderState.Lighting, false);
            direct3D9Device.DrawUserPrimitives(SharpDX.Direct3D9.PrimitiveType.LineList,
                6, v);

            var line = Direct3D10Renderer.Instance._lineRenderer;
            line.Width = 4.0f;
            line.Antialias = true;
            line.GLLines = true;

            // DrawTransform works from a single matrix, so view and projection are combined here,
            // in the order SharpDX uses for row vectors.
            var mPerspective = _camera.ViewMatrix * _camera.ProjectionMatrix;

            line.Begin();
            line.DrawTransform(v1, mPerspective, new SharpDX.ColorBGRA(0xffffffff));
            line.End();

        }
        
        public void DrawText(IFont3D font, string text, SharpDX.Vector3 location, SharpDX.Vector3 rotation, SharpDX.Color4 color)
        {
            // The X, Y and Z of rotation are taken as yaw, pitch and roll, in that order.
            SharpDX.Quaternion rot = SharpDX.Quaternion.RotationYawPitchRoll(rotation.X, rotation.Y, rotation.Z);
            // With row vectors the X rotation by pi is applied first, which turns the text upside
            // down in its own plane before it is rotated and moved to location at unit scale.
            SharpDX.Matrix mat = SharpDX.Matrix.RotationX((float)(Math.PI)) * SharpDX.Matrix.AffineTransformation(1.0f, rot, location);

            var direct3DDevice = Direct3D10Renderer.Instance._dx9Device;
            direct3DDevice.SetTransform(SharpDX.Direct3D9.TransformState.World, mat);

            // ObjectSpace makes the sprite use the world transform set just above;
            // SortDepthBackToFront and AlphaBlend let overlapping translucent text layer by depth.
            Sprite sprite = Direct3D10Renderer.Instance._defaultSprite;

            sprite.Begin(SharpDX.Direct3D9.SpriteFlags.SortDepthBackToFront
                | SharpDX.Direct3D9.SpriteFlags.ObjectSpace
                | SharpDX.Direct3D9.SpriteFlags.AlphaBlend);

            font.RenderText(sprite, text, new SharpDX.Color(color.Red, color.Green, color.Blue, color.Alpha));

            sprite.End();
        }

        public IMeshBuffer GetMeshVertexBuffer()
        {
            // Returns the shared mesh buffer itself, so whatever a caller writes into it is
            // submitted when this context is disposed.
            return _meshBuffer;
        }

        // Calling of mesh functions
        public void DrawCellsGrid(float[][] sampleHeights, IGridPalette3D palette, int width, int height, bool drawSkirt)
        {
            _meshBuffer.DrawSolidCellsGrid(sampleHeights, palette, width, height, drawSkirt);
        }

        public void DrawWireFrameCellsGrid(float[][] sampleHeights, IGridPalette3D palette, int width, int height, bool drawSkirt, int lineWidth)
        {
            // The argument order differs from this method's: lineWidth goes ahead of width and
            // height.
            _meshBuffer.DrawWireframeCellsGrid(sampleHeights, palette, lineWidth, width, height, drawSkirt);
        }

        public void DrawCellsGridContours(float[][] sampleHeights, IGridPalette3D palette, int width, int height, float fMin, float fMax)
        {
            _meshBuffer.DrawSolidCellsGridContours(sampleHeights, palette, width, height, fMin, fMax);
        }

        #endregion

        /// <summary>
        /// If any step throws, the remaining buffers, FillSource and the queued disposals are
        /// skipped for this frame. The renderer's failure callback gets the exception first, and a
        /// message box appears only if it returns false.
        /// </summary>
        public override void Dispose()
        {
            WriteToDebug(">> Dispose()");

            try
            {
                // Submit portion
                foreach (var renderBuffer in _renderBuffers)
                {
                    renderBuffer.End();
                }

                if (_direct3D10Image != null)
                {
                    // Runs after every buffer has ended, so the image receives the whole frame.
                    _direct3D10Image.FillSource();
                }

                // Release portion
                foreach (var disposable in _resourcesToDisposeAfterDraw)
                {
                    disposable.Dispose();
                }
            }
            catch (Exception ex)
            {
                if (!Direct3D10Renderer.Instance.HandleRenderFailedCallback(ex))
                {
                    MessageBox.Show(ex.ToString());
                }
            }
            WriteToDebug("<< Dispose()");
        }

        /// <summary>
        /// Pens are compared by reference, so two equal but separate pen objects still flush.
        /// Example: two ellipse batches with the same pen object share one flush, while a new pen
        /// for the second batch forces End and Begin on the ellipse buffer.
        /// </summary>
        private void CheckSubmitBuffer(Direct3D10RenderContextBuffer newBuffer, IPen2D pen)
        {
            if (_bPrimitvesCachingEnabled)
                return;

            if (_currContextBuffer != null)
            {
                if (( newBuffer != _currContextBuffer ) || ( pen != _currPen ))
                {
                    _currContextBuffer.End();
                    _currContextBuffer.Begin();
                }
            }
            _currContextBuffer = newBuffer;
            _currPen = pen;
        }

        private void CheckSubmitBuffer(Direct3D10RenderContextBuffer newBuffer)
        {
            if (_bPrimitvesCachingEnabled)
                return;

            // Example: after a rectangle in the polygons buffer, a DrawPixelsVertically call ends
            // and restarts the polygons buffer before the pixels buffer becomes current, so the
            // rectangle is submitted first.
            if (_currContextBuffer != null && newBuffer != _currContextBuffer)
            {
                _currContextBuffer.End();
                _currContextBuffer.Begin();
            }
            _currContextBuffer = newBuffer;
        }

        #region Nested Classes

        /// <summary>
        /// Holds one polyline as a run of consecutive vertices in the shared lines buffer; End
        /// turns that run into a primitive with a topology and shader constants chosen from the
        /// pen.
        /// </summary>
        internal sealed class DxLineDrawingContext : IPathDrawingContext
        {
            private readonly Size _viewportSize;
            private readonly DxRenderContext _context;
            private readonly Direct3D10LinesRenderBuffer _linesBuffer;
            private Pen2D _pen;
            private int _iColor;
            private double _lastX, _lastY;
            private bool _useAdjancy;
            /// <summary>
            /// Number of vertices added since the last Begin, including the duplicates added for
            /// adjacency; it becomes the primitive's VertexCount.
            /// </summary>
            private int _vertexCount;
            /// <summary>
            /// Index in the lines buffer where this primitive's vertices start; it is reset by each
            /// Begin.
            /// </summary>
            private int _startVertexIndex;

            public DxLineDrawingContext(Pen2D pen, DxRenderContext context, double x, double y)
            {
                _context = context;
                _viewportSize = _context.ViewportSize;
                _linesBuffer = _context._linesBuffer;
                _lastX = x;
                _lastY = y;

                _context.CheckSubmitBuffer(_context._linesBuffer);

                Begin(pen, x, y);

                // A strip with adjacency needs an extra vertex before the first segment, so the
                // starting point is added twice. Example: the path (0,0) to (10,0) to (10,10)
                // becomes (0,0),(0,0),(10,0),(10,10),(10,10), which is five vertices for two drawn
                // segments.
                if (_useAdjancy)
                {
                    LineTo(x, y);
                }
            }

            #region Implementation of IPathDrawingContext

            public IPathDrawingContext Begin(IPathColor pen, double x, double y)
            {
                _pen = (Pen2D)pen;
                // Adjacency, used for the joined thick-stroke techniques, applies only to solid
                // pens at least one pixel wide; dashed pens always use a line list.
                _useAdjancy = _pen.StrokeThickness >= 1f && !_pen.HasDashes;
                _iColor = _pen.ColorCode;
                _startVertexIndex = _linesBuffer.CurrentVertexIndex;
                _linesBuffer.AddColoredVertex((float)x, (float)y, _iColor);
                _vertexCount = 1;
                return this;
            }

            private void LineTo(double x, double y)
            {
                _vertexCount++;
                _linesBuffer.AddColoredVertex((float)x, (float)y, _iColor);

                // When the lines buffer is one vertex short of full, the current primitive is
                // closed, the buffer is submitted and restarted, and a new primitive starts at
                // this point so the path continues without a gap.
                if (_linesBuffer.CurrentVertexIndex == _linesBuffer.MaxVertexCount - 1)
                {
                    End();      // add last primitive

                    _linesBuffer.End();
                    _linesBuffer.Begin();
                    Begin(_pen, x, y);
                    if (_useAdjancy)
                    {
                        LineTo(x, y);
                    }
                }
            }

            public void End()
            {
                RenderingTechniqueIndex2D renderingTechniqueIndex;
                SharpDX.Direct3D.PrimitiveTopology topology;
                if (_useAdjancy)
                {
                    // Adds the closing adjacency vertex by repeating the last recorded point.
                    LineTo(_lastX, _lastY); // add last vertex
                    renderingTechniqueIndex = _pen.Antialiased ? RenderingTechniqueIndex2D.AntialiasSolidStrokeWithAdjacency : RenderingTechniqueIndex2D.ThickStrokeWithAdjacency;
                    topology = SharpDX.Direct3D.PrimitiveTopology.LineStripWithAdjacency;
                }
                else
                {
                    renderingTechniqueIndex = (_pen.Antialiased ? RenderingTechniqueIndex2D.AntialiasSolidStroke : RenderingTechniqueIndex2D.ThickSolidStroke);
                    // Dashed paths are written as separate start and end pairs, so they need a
                    // line list; solid thin paths are one connected strip.
                    topology = _pen.HasDashes ? SharpDX.Direct3D.PrimitiveTopology.LineList : SharpDX.Direct3D.PrimitiveTopology.LineStrip;
                }
                
                // Antialiased pens give one pixel of the thickness to the smoothed edge. Example:
                // thickness 3 antialiased gives HalfOfThickness 1.0, and without antialiasing 1.5.
                var smoothBorderThickness = _pen.Antialiased ? 1f : 0f;

                var constantsForShaders = new DrawingConstantsForShaders()
                {
                    HalfOfThickness = (_pen.StrokeThickness - smoothBorderThickness) * 0.5f,
                    Color = new SharpDX.Vector4(1.0f, 1.0f, 1.0f, 1.0f),
                    SmoothBorderThickness = smoothBorderThickness,
                    ViewportHeight = (float)_viewportSize.Height,
                    ViewportWidth = (float)_viewportSize.Width,
                };

                var drawingPrimitive = new PrimitiveInfo()
                {
                    RenderingTechniqueIndex = renderingTechniqueIndex,
                    StartVertex = _startVertexIndex,
                    VertexCount = _vertexCount,
                    PrimitiveType = topology,
                    DrawingConstantsForShaders = constantsForShaders,
                };

                _linesBuffer.Primitives.Add(drawingPrimitive);
            }

            IPathDrawingContext IPathDrawingContext.MoveTo(double x, double y)
            {
                if (!_pen.HasDashes)
                {
                    LineTo(x, y);
                }
                else
                {
                    // The segment from the last point to the new one is clipped to the viewport by
                    // ClipLine through its ref arguments before the dash splitter cuts it into
                    // dash pieces.
                    var startPoint = new Point(_lastX, _lastY);
                    var endPoint = new Point(x, y);
                    ClipLine(ref startPoint, ref endPoint, _viewportSize);
                    var dashSplitter = _context.DashSplitter;

                    dashSplitter.Reset(startPoint, endPoint, _viewportSize, _pen);
                    
                    bool firstTime = true;
                    // If only the starting vertex is present, that lone vertex would throw every
                    // later start and end pair off by one in the line list, so it is closed as its
                    // own primitive and a new one begins at the first dash.
                    if (_vertexCount == 1)
                    {
                        End();
                    }
                    else
                    {
                        firstTime = false;
                    }

                    while (dashSplitter.MoveNext())
                    {
                        var lineD = dashSplitter.Current;
                        if (firstTime)
                        {
                            Begin(_pen, lineD.X1, lineD.Y1);
                            firstTime = false;
                        }
                        else
                        {
                            LineTo(lineD.X1, lineD.Y1);
                        }
                        // Each dash adds its start and end as one pair of line-list vertices.
                        LineTo(lineD.X2, lineD.Y2);
                    }
                }

                // Stored after the segment is handled, because the dashed branch starts its
                // segment from the previous point.
                _lastX = x;
                _lastY = y;

                return this;
            }

            #endregion

            void IDisposable.Dispose()
            {
                // Disposing the path context finishes its primitive, so a using block is enough to
                // complete a line.
                End();
            }
        }

        /// <summary>
        /// Collects polygon points in memory and hands them all to the polygons buffer in a single
        /// FillPolygon call when it ends.
        /// </summary>
        internal sealed class DxFillDrawingContext : IPathDrawingContext
        {
            private readonly DxRenderContext _dxRenderContext;
            private IBrush2D _brush;
            private List<Point> _points;
            /// <summary>
            /// Not passed to FillPolygon in End; BeginPolygon only sets it.
            /// </summary>
            public double GradientRotationAngle { get; set; }

            public DxFillDrawingContext(IBrush2D brush, DxRenderContext dxRenderContext, double startX, double startY)
            {
                _dxRenderContext = dxRenderContext;
                Begin(brush, startX, startY);
            }

            #region Implementation of IPathDrawingContext

            public IPathDrawingContext Begin(IPathColor color, double x, double y)
            {
                _brush = (IBrush2D)color;
                // A new Begin drops any points collected before, starting again from this point.
                _points = new List<Point> { new Point(x, y) };
                return this;
            }
            
            public IPathDrawingContext MoveTo(double x, double y)
            {
                _points.Add(new Point(x, y));
                return this;
            }

            public void End()
            {
                _dxRenderContext.CheckSubmitBuffer(_dxRenderContext._polygonsBuffer);
                _dxRenderContext._polygonsBuffer.FillPolygon(_brush, _points);
            }

            #endregion

            void IDisposable.Dispose()
            {
                // Disposing the fill context fills the polygon, so the points are drawn only once
                // the context ends.
                End();
            }
        }

        #endregion
  
        /// <summary>
        /// The field order, position then 32-bit color, must match the Position and Diffuse vertex
        /// format that DrawAxis sets before drawing these vertices.
        /// </summary>
        private struct SimpleVertex
        {
            private SharpDX.Vector3 m_Position;
            private uint m_Color;

            public SimpleVertex(float x, float y, float z, uint uiColor)
            {
                m_Position = new SharpDX.Vector3(x, y, z);
                m_Color = uiColor;
            }
        }

        public void RenderGammaSeriesFilledTriangles(List<Point> points, List<Point> gammaPoints, List<uint> colors)
        {
            // Both gamma methods share the gamma series buffer and flush the previous buffer first
            // when caching is off, keeping their order among the 2D draws.
            CheckSubmitBuffer(_gammaSeriesBuffer);
            _gammaSeriesBuffer.RenderGammaSeriesFilled(points, gammaPoints, colors);
        }

        public void RenderColorTriangles(List<Point> points, List<double> heights, List<uint> colors)
        {
            CheckSubmitBuffer(_gammaSeriesBuffer);
            _gammaSeriesBuffer.RenderColorTriangles(points, heights, colors);
        }
    }
}
