/*
 * Implements the 2D and 3D render-context interfaces over a shared Direct3D 10 device reached
 * through StubDictionary.DeviceIntance. The constructor binds the image scope's colour target,
 * depth-stencil view, clear colour and viewport to that device. It then takes six batching
 * renderers from the device, links each back to this context and maps its vertex buffer. Each 2D
 * draw call first makes the matching renderer the active one, which, unless primitive caching is
 * enabled, flushes and remaps the previously active renderer when the renderer changes; the call
 * then appends the primitive to that renderer. Dispose flushes every renderer, releases the image
 * scope and disposes resources queued through DisposeResourceAfterDraw.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;
using Quasalia.Controls.SciChart.Rendering.Common;
using Quasalia.Controls.ValvoLor.Context.D3D10;
using Quasalia.Controls.ValvoLor.Rendering;
using SharpDX;
using Size = System.Windows.Size;
using Point = System.Windows.Point;
using Color = System.Windows.Media.Color;
using Matrix = SharpDX.Matrix;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    /// <summary>
    /// DirectX10 implementation of render context
    /// </summary>
    internal class ControlService : RenderContextBase, IRenderContext3D, IRenderContext2D
    {
        /// <summary>
        /// Resources queued by DisposeResourceAfterDraw stay alive until Dispose. Dispose disposes
        /// them only after every renderer has flushed its batch. Null is never added, and adding
        /// the same object twice disposes it twice.
        /// </summary>
        private readonly List<IDisposable> _disposableResources = new List<IDisposable>();
        private readonly RenderOperationLayers _renderLayers;
        /// <summary>
        /// Viewport size in device-independent pixels, set once in the constructor from the target
        /// width and height. Renderers read it through RedrawSize to fill their shader constants.
        /// </summary>
        private Size _viewportSizeDips;

        private readonly ImageScope _imageScope;
        /// <summary>
        /// Passed, together with the image scope, to each sprite created by CreateSprite.
        /// </summary>
        private readonly long _contextId;

        /// <summary>
        /// The renderer fields below are taken from StubDictionary.DeviceIntance in the
        /// constructor; this context does not create them.
        /// </summary>
        private ProcessSettings _processSettings;
        private RegistrySettings _pointLineSettings;
        private BuilderLayout _primitiveSettings;
        private PluginDictionary _opcSettings;
        private EmulatorEventArgs _operationLineSettings;

        BookmarkSite _debugSettings;
        /// <summary>
        /// Renderer that received the last draw call. Its pending batch is flushed with
        /// GenerateAssembly and remapped with DeployToolbar when a draw targets a different
        /// renderer.
        /// </summary>
        private SolutionEditor _currentSettings;
        /// <summary>
        /// Pen object used by the last ellipse call. A different pen object forces a flush even
        /// when the renderer stays the same.
        /// </summary>
        private IPen2D _currentPen;
        /// <summary>
        /// Set by SetCamera. DrawText reads its matrices, so calling DrawText before SetCamera
        /// throws a NullReferenceException.
        /// </summary>
        private ICamera _camera;
        /// <summary>
        /// Dispose flushes the renderers in the order of this list.
        /// </summary>
        private List<SolutionEditor> _renderers = new List<SolutionEditor>();
        #region Constructor and Destructor
        public ControlService(ImageScope imageScope, long contextId)
        {
            _contextId = contextId;
            _imageScope = imageScope;


            // The target width and height set both the viewport size reported to renderers and the
            // device viewport, whose origin is 0,0.
            var width = _imageScope.TargetWidth;
            var height = _imageScope.TargetHeight;

            _viewportSizeDips = new Size(width, height);

            _renderLayers = new RenderOperationLayers();

            // Hands the image scope's colour target, depth-stencil view and clear colour to the
            // shared device before the renderers are fetched from it.
            StubDictionary.DeviceIntance.ViewReference(imageScope.ColorTargetView);
            StubDictionary.DeviceIntance.ViewReference(imageScope.DepthStencilView);
            StubDictionary.DeviceIntance.ViewReference(imageScope.ClearColor);
            StubDictionary.DeviceIntance.DeployToolbar(0, 0, width, height);

            _processSettings = StubDictionary.DeviceIntance.ProcessSettings;
            _pointLineSettings = StubDictionary.DeviceIntance.RegistrySettings;
            _primitiveSettings = StubDictionary.DeviceIntance.BuilderLayout;
            _opcSettings = StubDictionary.DeviceIntance.PluginDictionary;
            _operationLineSettings = StubDictionary.DeviceIntance.EmulatorEventArgs;
            _debugSettings = StubDictionary.DeviceIntance.BookmarkSite;

            _renderers.Clear();
            _renderers.Add(_primitiveSettings);
            _renderers.Add(_pointLineSettings);
            _renderers.Add(_processSettings);
            _renderers.Add(_opcSettings);
            _renderers.Add(_operationLineSettings);
            _renderers.Add(_debugSettings);            

            // Each renderer needs its back-reference before any draw, because its RedrawSize reads
            // ViewportSize from this context. DeployToolbar then maps the renderer's buffer so its
            // stream is ready for the first vertices.
            foreach (var settable in _renderers)
            {
                settable._deviceService = this;
                settable.DeployToolbar();
            }
        }

        #endregion

        #region Rendere Interface Implementation
        /// <summary>
        /// The body is empty, so a call with a tag and arguments has no effect.
        /// </summary>
        private void ViewReference(string tag, params object[] args)
        {
        }

        /// <summary>
        /// Renderer switch used by the ellipse calls. It ignores the caching flag and flushes the
        /// current renderer when either the renderer or the pen object changes. For example, two
        /// DrawEllipse calls with one pen keep batching, but a second pen instance with the same
        /// colour still flushes.
        /// </summary>
        private void ViewReference(SolutionEditor newRenderer, IPen2D pen)
        {
            if (_currentSettings != null)
            {
                if (!ReferenceEquals(newRenderer, _currentSettings) || !ReferenceEquals(pen, _currentPen))
                {
                    _currentSettings.GenerateAssembly();
                    _currentSettings.DeployToolbar();
                }
            }

            _currentSettings = newRenderer;
            _currentPen = pen;
        }

        /// <summary>
        /// With caching disabled, switching to another renderer flushes and remaps the current one
        /// first, so primitives reach the device in call order across renderers. With caching
        /// enabled nothing is flushed and _currentSettings keeps its previous value.
        /// </summary>
        private void ViewReference(SolutionEditor solutionEditor)
        {
            if (!_primitvesCachingEnabled)
            {
                if (_currentSettings != null && !ReferenceEquals(solutionEditor, _currentSettings))
                {
                    _currentSettings.GenerateAssembly();
                    _currentSettings.DeployToolbar();
                }

                _currentSettings = solutionEditor;
            }
        }

        public override RenderOperationLayers Layers
        {
            get { return _renderLayers; }
        }
      
        public override Size ViewportSize
        {
            get { return _viewportSizeDips; }
        }

        /// <summary>
        /// Clears through the shared device with transparent black, where all four channels are
        /// zero.
        /// </summary>
        public override void Clear()
        {
            StubDictionary.DeviceIntance.ViewReference(new Color4(0f, 0f, 0f, 0f));
        }

        /// <summary>
        /// The alphaBlend argument is not passed on; the brush is always created with true.
        /// </summary>
        public override IBrush2D CreateBrush(Color color, double opacity = 1.0f, bool? alphaBlend = default(bool?))
        {
            return new OptionsOptions(color, opacity, true);
        }

        /// <summary>
        /// The texture brush built from a WPF Brush receives this context, the image scope and the
        /// mapping mode.
        /// </summary>
        public override IBrush2D CreateBrush(Brush brush, double opacity, TextureMappingMode mappingMode)
        {
            return new PathEditor(this, brush,_imageScope,mappingMode);
        }

        
        /// <summary>
        /// When true, ViewReference(SolutionEditor) neither flushes nor changes the active
        /// renderer.
        /// </summary>
        private bool _primitvesCachingEnabled = false;

        /// <summary>
        /// Toggling in either direction flushes and remaps the active renderer, so primitives
        /// batched under the old mode are drawn before the new mode applies.
        /// </summary>
        public virtual void SetPrimitvesCachingEnabled(bool bEnabled)
        {
            _primitvesCachingEnabled = bEnabled;

            if (_currentSettings != null)
            {
                _currentSettings.GenerateAssembly();
                _currentSettings.DeployToolbar();
            }
        }

        /// <summary>
        /// Every fill overload uses _pointLineSettings, so consecutive fills of any kind keep
        /// batching without a flush.
        /// </summary>
        public override void FillRectangle(IBrush2D brush, Point pt1, Point pt2, double gradientRotationAngle)
        {
            ViewReference(_pointLineSettings);
            _pointLineSettings.SearchOptions(brush, pt1, pt2, gradientRotationAngle);
        }

        public override void FillPolygon(IBrush2D brush, IEnumerable<Point> points)
        {
            ViewReference(_pointLineSettings);
            _pointLineSettings.SearchOptions(brush, points);

        }

        public override void FillArea(IBrush2D brush, IEnumerable<Point> points, double zeroLine, double gradientRotationAngle, bool isVerticalChart)
        {
            ViewReference(_pointLineSettings);
            _pointLineSettings.SearchOptions(brush, points, zeroLine, gradientRotationAngle, isVerticalChart);
        }

        public override void FillArea(IBrush2D brush, IEnumerable<Tuple<Point, Point>> lines, double gradientRotationAngle = 0, bool isVerticalChart = false)
        {
            ViewReference(_pointLineSettings);
            _pointLineSettings.SearchOptions(brush, lines, gradientRotationAngle, isVerticalChart);
        }

        /// <summary>
        /// The pen keeps colour, anti-aliasing, thickness, opacity and dash array; strokeEndLineCap
        /// is not passed to it.
        /// </summary>
        public override IPen2D CreatePen(Color color, bool antiAliasing, float strokeThickness, double opacity = 1.0f, double[] strokeDashArray = null, PenLineCap strokeEndLineCap = PenLineCap.Round)
        {
            return new AssemblyStream(color, antiAliasing, strokeThickness, opacity, strokeDashArray);
        }

        /// <summary>
        /// Plain, thinnest and thick lines all go to _processSettings as a two-point array with
        /// false as the last argument, so they share one batch.
        /// </summary>
        public override void DrawLine(IPen2D pen, Point pt1, Point pt2)
        {
            ViewReference(_processSettings);
            Point endPoint =
            _processSettings.SearchOptions(pen, new[] { pt1, pt2 }, false);
        }

        protected override void DrawThinnestLine(IPen2D pen, Point pt1, Point pt2)
        {
            ViewReference(_processSettings);
            Point endPoint =
            _processSettings.SearchOptions(pen, new[] { pt1, pt2 }, false);
        }
        /// <summary>
        /// Creates the 3D font.
        /// </summary>
        /// <param name="family">The family.</param>
        /// <param name="size">The size.</param>
        /// <returns></returns>
        public IFont3D CreateFont(FontFamily family, int size)
        {
            return new PaneStream(family.ToString(), size);
        }

        /// <summary>
        /// Moves each end point outward along the line direction by half the stroke thickness. For a
        /// pen of thickness 4 from (0,0) to (10,0), the points become (-2,0) and (12,0). A
        /// zero-length line normalizes to a NaN direction.
        /// </summary>
        protected override void DrawThickLine(IPen2D pen, Point pt1, Point pt2)
        {
            var v = pt2 - pt1;
            v.Normalize();
            pt1 -= v * pen.StrokeThickness * 0.5;
            pt2 += v * pen.StrokeThickness * 0.5;

            // The active renderer is switched first, so a batch pending on another renderer is
            // flushed before writing into the stream of _processSettings.
            ViewReference(_processSettings);
            Point endPoint =
            _processSettings.SearchOptions(pen, new[] { pt1, pt2 }, false);
        }

        public override void DisposeResourceAfterDraw(IDisposable disposable)
        {
            if (disposable == null)
            {
                return;
            }
            _disposableResources.Add(disposable);
        }

        /// <summary>
        /// The vertical pixel column is forwarded unchanged to _operationLineSettings after that
        /// renderer becomes active.
        /// </summary>
        public override void DrawPixelsVertically(int x, int yStartBottom, int yEndTop, IList<int> pixelColorsArgb, double opacity, bool yAxisIsFlipped)
        {
            ViewReference(_operationLineSettings);
            _operationLineSettings.SearchOptions(x, yStartBottom, yEndTop, pixelColorsArgb, opacity, yAxisIsFlipped);
        }

        public override ISprite2D CreateSprite(FrameworkElement fe)
        {
            return new SolutionSerializer(fe, _imageScope, _contextId);
        }       

        public override void DrawSprite(Point destPoint, ISprite2D sprite2D, Rect srcRect)
        {
            // A single sprite is drawn as a one-point batch through DrawSprites.
            DrawSprites(new[] { destPoint }, sprite2D, srcRect);
        }

        public override void DrawSprites(IEnumerable<Point> points, ISprite2D sprite2D, Rect srcRect)
        {
            // Both sprite overloads use _primitiveSettings, so point-placed and rectangle-placed
            // sprites batch together.
            ViewReference(_primitiveSettings);
            _primitiveSettings.SearchOptions(points, sprite2D, srcRect);     
        }

        public override void DrawSprites(IEnumerable<Rect> dstRects, ISprite2D sprite2D)
        {
            ViewReference(_primitiveSettings);
            _primitiveSettings.SearchOptions(dstRects, sprite2D);
        }

        public override void DrawEllipse(double width, double height, Point center, IBrush2D brush, IPen2D pen)
        {
            // Uses the pen-aware switch, so changing the pen object between ellipse calls flushes
            // the ellipse batch.
            ViewReference(_opcSettings, pen);            
            _opcSettings.SearchOptions(width, height, center, brush, pen);

        }

        public override void DrawEllipses(IEnumerable<Point> centres, float width, float height, IPen2D pen, IBrush2D brush)
        {
            ViewReference(_opcSettings,pen);
            _opcSettings.SearchOptions(width, height, centres, brush, pen);
        }
       
                
        #endregion

        #region New 3D Rendering Methods

        /// <summary>
        /// Draws the line.
        /// </summary>
        /// <param name="pen">The pen.</param>
        /// <param name="pt1">The PT1.</param>
        /// <param name="pt2">The PT2.</param>
        public void DrawLine(IPen2D pen, Vector3 pt1, Vector3 pt2)
        {
            // Writes straight to _debugSettings without switching the active renderer, so a batch
            // pending on another renderer is not flushed first.
            _debugSettings.SearchOptions(pt1, pt2,pen);
        }

        /// <summary>
        /// Sets the camera.
        /// </summary>
        /// <param name="camera">The camera.</param>
        public void SetCamera(ICamera camera)
        {
            // The camera is applied as a fixed sequence on the shared device. ViewReference(false)
            // and ViewReference(true) bracket the update. The view matrix is set in VIEW mode, the
            // projection matrix follows, and the mode returns to WORLD before OpenResource.
            StubDictionary.DeviceIntance.ViewReference(false);

            StubDictionary.DeviceIntance.DeployReference();

            _camera = camera;

            StubDictionary.DeviceIntance.ViewReference(eMatrixMode.VIEW );

            StubDictionary.DeviceIntance.SelectClient(_camera.ViewMatrix);

            StubDictionary.DeviceIntance.SearchOptions(_camera.ProjectionMatrix);

            StubDictionary.DeviceIntance.ViewReference(eMatrixMode.WORLD );

            StubDictionary.DeviceIntance.OpenResource();

            StubDictionary.DeviceIntance.ViewReference(true);
        }

        /// <summary>
        /// Draws the text.
        /// </summary>
        /// <param name="font">The font.</param>
        /// <param name="text">The text.</param>
        /// <param name="location">The location.</param>
        /// <param name="rotation">The rotation.</param>
        /// <param name="color">The color.</param>
        public void DrawText(IFont3D font, string text, Vector3 location, Vector3 rotation, Color4 color)
        {
            // The camera's view matrix is used as the model-view matrix; location and rotation are
            // not passed to the font.
            var modelViewMatrix = _camera.ViewMatrix;
            var projectionMatrix = _camera.ProjectionMatrix;

            font.RenderText(modelViewMatrix, projectionMatrix, text, color);
        }

        /// <summary>
        /// Draws the cells grid.
        /// </summary>
        /// <param name="sampleHeights">The sample heights.</param>
        /// <param name="sampleColors">The sample colors.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="drawSkirt">if set to <c>true</c> [draw skirt].</param>
        public void DrawCellsGrid(float[][] sampleHeights, uint[][] sampleColors, int width, int height, bool drawSkirt)
        {
            // The cell grid goes directly to _debugSettings with the jagged height and colour
            // arrays, also without a renderer switch.
            _debugSettings.HideDialog(sampleHeights, sampleColors, width, height, drawSkirt);
        }
        #endregion

        /// <summary>
        /// Method for Sample colors
        /// </summary>
        public void SampleRender3D()
        {
            // Always throws InvalidOperationException.
            throw new InvalidOperationException("This is defunct code: UpdateProvider doesnt make sense as supplied and needs to be redone if anyone is interested in doing so");
        }

        /// <summary>
        /// Flushes every renderer, then releases the image scope, then disposes the queued
        /// resources. An exception skips the remaining steps inside the try and is shown in a
        /// message box instead of being rethrown.
        /// </summary>
        public override void Dispose()
        {
            ViewReference(QueueLoader.ViewReference(2300));

            try
            {
                foreach (var renderer in _renderers)
                {
                    renderer.GenerateAssembly();
                }

                if (_imageScope != null)
                {
                    _imageScope.ViewReference();
                }

                foreach (IDisposable disposable in _disposableResources)
                {
                    disposable.Dispose();
                }
            }catch(Exception ex)
            {
                MessageBoxResult mbResult = System.Windows.MessageBox.Show(ex.ToString()); 

            }
            ViewReference(QueueLoader.ViewReference(2325));
        }
    }
}
