namespace Quasalia.Controls.ValvoLor.Context.D3D10
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Threading;

    using Quasalia.Controls.SciChart.Utility;
    using Quasalia.Controls.ValvoLor.Common;
    using Quasalia.Controls.ValvoLor.Context.D3D10.RenderBuffers;
    using Quasalia.Controls.ValvoLor.Engine2D.Data;
    using Quasalia.Controls.ValvoLor.Engine2D.Effects;
    using Quasalia.Controls.ValvoLor.Rendering;

    using SharpDX;
    using SharpDX.D3DCompiler;
    using SharpDX.Direct3D9;
    using SharpDX.Direct3D10;
    using SharpDX.DXGI;

    using DeviceCreationFlags=SharpDX.Direct3D10.DeviceCreationFlags;
    using Rectangle=SharpDX.Rectangle;
    using Device1 = SharpDX.Direct3D10.Device1;
    using Effect = SharpDX.Direct3D10.Effect;
    using FillMode = SharpDX.Direct3D10.FillMode;
    using Format = SharpDX.DXGI.Format;
    using PresentParameters = SharpDX.Direct3D9.PresentParameters;
    using Sprite = SharpDX.Direct3D9.Sprite;
    using SwapEffect = SharpDX.DXGI.SwapEffect;
    using Usage = SharpDX.DXGI.Usage;
    using Viewport = SharpDX.Viewport;

    /// <summary>
    /// Used for initializing and managing the Direct3D10 render target
    /// </summary>
    internal class Direct3D10Renderer
    {
        // Define the styles that we will use to create our rendering window, host window and listbox
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        static extern IntPtr GetDesktopWindow();

        /// <summary>
        /// The window style we'll use to create our mainwindow
        /// </summary>
        internal const int WS_CHILD = 0x40000000;
        internal const int WS_VISIBLE = 0x10000000;
        internal const int LBS_NOTIFY = 0x00000001;
        internal const int HOST_ID = 0x00000002;
        internal const int SW_HIDE = 0;
        internal const int LISTBOX_ID = 0x00000001;
        internal const int WS_VSCROLL = 0x00200000;
        internal const int WS_BORDER = 0x00800000;
        internal const int WM_PAINT = 0x000F;

        public int ActualWidth;
        public int ActualHeight;
        private IntPtr _mainHandle;
        private static int ActiveClientsCount;

        public Device1 _d3d10Device;
        public SwapChain _swapChain;
        public Factory _factory;
        public Adapter _adapter;
        public Output _output;
        public Effect _effect2D, _effect3D;
        private DepthStencilState _depthDisabledStencilState;
        public Direct3D10LinesRenderBuffer _renderLinesBuffer;
        public Direct3D10SpritesRenderBuffer _renderSpritesBuffer;
        public Direct3D10PolygonsRenderBuffer _renderPolygonsBuffer;
        public Direct3D10GammaSeriesRenderBuffer _gammaSeriesBuffer;
        public Direct3D10EllipsesRenderBuffer _renderEllipsesBuffer;
        public Direct3D10PixelsRenderBuffer _renderPixelsBuffer;
        public Direct3D10MeshRenderBuffer _renderMeshBuffer;
        private RasterizerState _rasterizerState;
        private RasterizerState _cullBackRasterizerState;

        private RenderTargetView _currColorTarget;
        private DepthStencilState _depthEnabledState;
        private DepthStencilView _currDepthStencilTarget;

        /// <summary>
        /// Our buffer that maintains the world, view, projection transformation matrices 
        /// </summary>
        public ConstantBuffer<DrawingConstantsForShaders3D> _globalConstantsBuffer;

        public Color4 ClearColor = new Color4(0,0,0,0);

        public DeviceEx _dx9Device;
        private Direct3DEx _dx9Context;
        public Texture _dx9Texture;

        /// <summary>
        /// Contains our Global Transform Constants (World, View, Projection)
        /// As these are stored on the pipeline 
        /// </summary>
        public DrawingConstantsForShaders3D _globalConstants = new DrawingConstantsForShaders3D();

        private eMatrixMode _matrixMode = eMatrixMode.None;
        private MatrixStack _currentMatrixStack;
        private MatrixStack _worldMatrixStack = new MatrixStack();
        private MatrixStack _viewMatrixStack = new MatrixStack();
        private MatrixStack _projectionMatrixStack = new MatrixStack();
        
        public static Direct3D10Renderer Instance;

        public Sprite _defaultSprite;
        public Line _lineRenderer;

        private static DispatcherTimer timer;

        private class DirectXException : Exception
        {
            public DirectXException(string message, Exception ex) : base(message, ex)
            {
            }
        }

        /// <summary>
        /// Disposes the Renderer and all rendering buffers.
        /// </summary>
        public void Dispose()
        {
            ShutdownD3D();
        }
        /// <summary>
        /// This function gets called when we are initializing our D3D renderer
        /// </summary>
        /// <param name="width">The starting width of our backbuffer</param>
        /// <param name="height">The starting height of our backbuffer</param>
        public static void StartD3D(int width, int height, EventHandler<DXErrorEventArgs> initializationFailedHandler)
        {
            // Check we're not already using D3D...
            if (ActiveClientsCount != 0) return;

            // Only the first caller creates the renderer. Later callers return before
            // incrementing, so the count stays at 1 while an instance exists.
            // Create the renderer
            Instance = new Direct3D10Renderer(width, height, initializationFailedHandler, initializationFailedHandler); 
            ActiveClientsCount++;
        }

        /// <summary>
        /// This function gets called to dispose the Renderer
        /// </summary>
        public static void EndD3D()
        {
            if (ActiveClientsCount <= 0) return;
            ActiveClientsCount--;
            if (ActiveClientsCount > 0) return;
            if (Instance != null) Instance.Dispose();
            Instance = null;
        }

        // A custom event to notify the parent that rendering has failed due to an exception
        // ReSharper disable InconsistentNaming
        public event EventHandler<DXErrorEventArgs> _renderingFailedHandler;
        // ReSharper restore InconsistentNaming
        public bool HandleRenderFailedCallback(Exception ex)
        {
            // Copied to a local so that an unsubscribe between the null check and the call cannot
            // leave a null delegate to invoke.
            var handler = _renderingFailedHandler;
            if (handler == null) 
                return false;
            
            var args = new DXErrorEventArgs { Exception = ex };
            handler(this, args);

            return true;
        }

        /// <summary>
        /// The private contructor for our renderer, here we will perform some basic initialization
        /// </summary>
        /// <param name="iInitialWidth">The starting width of our backbuffer</param>
        /// <param name="iInitialHeight">The starting height of our backbuffer</param>
        private Direct3D10Renderer(int iInitialWidth, int iInitialHeight, EventHandler<DXErrorEventArgs> initializationFailedHandler,EventHandler<DXErrorEventArgs> renderingFailedHandler)
        {
            _renderingFailedHandler = renderingFailedHandler;

            ActualWidth = iInitialWidth;
            ActualHeight = iInitialHeight;

            try
            {
                // If a handler is supplied, the exception stops here and the constructor still
                // completes. Instance is then assigned an object whose devices, buffers or effects
                // may be null, so callers must rely on the handler to learn of the failure.
                InitializeD3D();
            }
            catch (Exception ex)
            {
                var args = new DXErrorEventArgs {Exception = ex};
                var handler = initializationFailedHandler;

                if (handler != null)
                {
                    handler(this, args);
                }
                else
                {
                    // Without a handler, the original exception is kept as the inner exception so
                    // its device error details are not lost.
                    throw new DirectXException("Failure to initialize the Direct3D10RenderSurface. Please Contact Support for assistance", ex);
                }
            }
        }


        /// <param name="colorTarget">The color target view that we'll use as our final output buffer</param>
        public void SetColorTarget(RenderTargetView colorTarget)
        {
            _currColorTarget = colorTarget;
            // This binds only the color target, which unbinds any depth target. After changing the
            // color target, call SetDepthTarget again if depth testing is needed.
            _d3d10Device.OutputMerger.SetTargets(_currColorTarget);
        }
        public void SetDepthTarget(DepthStencilView depthStencilView)
        {
            _currDepthStencilTarget = depthStencilView;
            // This binds the last color target from SetColorTarget together with the depth view,
            // so SetColorTarget must be called first.
            _d3d10Device.OutputMerger.SetTargets(depthStencilView, _currColorTarget);
        }

        /// <summary>
        /// Clears the _colorTarget object with the specified color
        /// </summary>
        /// <param name="clearColor"></param>
        public void Clear(Color4 clearColor)
        {
            _d3d10Device.ClearRenderTargetView(_currColorTarget, clearColor);
            // Depth is cleared to 1.0, the far plane. Under the LessEqual comparison set up at
            // initialization, any fragment inside the 0 to 1 depth range passes the first time it
            // is drawn.
            _d3d10Device.ClearDepthStencilView(_currDepthStencilTarget, DepthStencilClearFlags.Depth | DepthStencilClearFlags.Stencil, 1.0f, 0);
        }

        /// <summary>
        /// This function sets the screen viewport
        /// </summary>
        /// <param name="width">The width of the viewport</param>
        /// <param name="height">The height of the viewport</param>
        public void SetViewPort(int x, int y, int width, int height)
        {
            // The depth range of 0 to 1 must match the depth clear value of 1.0 used in Clear.
            _d3d10Device.Rasterizer.SetViewports(new Viewport(x, y, width, height, 0.0f, 1.0f));

            // Only the CPU copy of the constants is updated here. The GPU buffer sees the new
            // viewport size only at the next RefreshTransforms. This also writes through the
            // static Instance, not this object.
            Direct3D10Renderer.Instance._globalConstants.Viewport = new Vector4(width, height, 0, 0);
        }

        /// <summary>
        /// Enables the Depth Test on the D3D10 pipeline
        /// </summary>
        /// <param name="bDepthEnabled"></param>
        public void SetDepthTestEnabled (bool bDepthEnabled)
        {
            // Passing false binds the depth-disabled state.
            if (bDepthEnabled)
                _d3d10Device.OutputMerger.SetDepthStencilState(_depthEnabledState, 0);
            else
                _d3d10Device.OutputMerger.SetDepthStencilState(_depthDisabledStencilState, 0);
        }
        /// <summary>
        /// Creates the DirectX9 device for use by the sprite and line renderer.
        /// </summary>
        private void CreateDx9Device()
        {
            // The DX9Ex objects are only used for the sprite and line helpers and for the texture
            // field. They are not created in test mode, so every member that touches _dx9Device
            // needs a non-test run.
            _dx9Context = new Direct3DEx();

            var device9PresentationParameters = new PresentParameters();
            device9PresentationParameters.Windowed = true;
            device9PresentationParameters.SwapEffect = SharpDX.Direct3D9.SwapEffect.Discard;
            // The device is not meant to present to the screen, so the desktop window is only used
            // to satisfy the required device window.
            device9PresentationParameters.DeviceWindowHandle = GetDesktopWindow();
            device9PresentationParameters.PresentationInterval = PresentInterval.Default;
            // FpuPreserve stops Direct3D9 from switching the FPU to single precision, which would
            // otherwise reduce the precision of double arithmetic elsewhere in the process.
            // Multithreaded makes the device lock its calls, because it may be used from more than
            // one thread.
            _dx9Device = new DeviceEx(_dx9Context, 0, DeviceType.Hardware, IntPtr.Zero, CreateFlags.HardwareVertexProcessing | CreateFlags.Multithreaded | CreateFlags.FpuPreserve, device9PresentationParameters);

            _defaultSprite = new Sprite(_dx9Device);

            _lineRenderer = new Line(_dx9Device);
        }

        /// <summary>
        /// The initialize methods that will create our DirectX objects
        /// </summary>
        private void InitializeD3D()
        {     
            // Direct3D sprites and lines rendering requires an additional DX9 device instance, which is not compatible with our testing VM
            if (!DispatcherUtil.GetTestMode())
            {
                CreateDx9Device();
            }
            // BgraSupport is required for BGRA resources, which the DX9 interop surface depends
            // on.
            var flags = DeviceCreationFlags.BgraSupport;
                      
            // This hidden 1024x768 static window exists only to give the swap chain an output
            // handle. Its size matches the swap chain mode below, and it is destroyed last in
            // ShutdownD3D.
            _mainHandle = CreateWindowEx(0, "static", "", 0, 0, 0, 1024, 768, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, 0);
            ShowWindow(_mainHandle, SW_HIDE);

            var desc = new SwapChainDescription();
            desc.ModeDescription.Format = Format.R8G8B8A8_UNorm;
            desc.ModeDescription.Width = 1024;
            desc.ModeDescription.Height = 768;
            desc.ModeDescription.RefreshRate.Denominator = 1;
            desc.ModeDescription.RefreshRate.Numerator = 60;
            // A single sample with quality 0 turns multisampling off, which matches
            // IsMultisampleEnabled = false in the rasterizer state.
            desc.SampleDescription.Count = 1;
            desc.SampleDescription.Quality = 0;
            desc.Usage = Usage.RenderTargetOutput | Usage.BackBuffer;
            desc.BufferCount = 1;
            desc.OutputHandle = _mainHandle;
            desc.IsWindowed = true;
            desc.SwapEffect = SwapEffect.Discard;
            desc.Flags = SwapChainFlags.AllowModeSwitch;
            // Feature level 10.0 is the minimum for the shaders. On hardware without it, this
            // throws and reaches the constructor's failure handler.
            Device1.CreateWithSwapChain(DriverType.Hardware, flags, desc, SharpDX.Direct3D10.FeatureLevel.Level_10_0, out _d3d10Device, out _swapChain);

            //Get the factory object
            _factory = new Factory();
            // This always takes the first adapter and its first output. First() throws if that
            // adapter reports no outputs.
            _adapter = _factory.GetAdapter(0);
            _output = _adapter.Outputs.First();

           // The shaders must be loaded before the render buffers, because every buffer takes
           // _effect2D or _effect3D.
           InitializeShaders();

            //create our DepthStencilStates which will handle our stencil operations for
            //when a stencil is present and when one isnt (disabled) 
            _depthDisabledStencilState = new DepthStencilState(_d3d10Device, new DepthStencilStateDescription { DepthWriteMask = DepthWriteMask.Zero, IsDepthEnabled = false });

            // Create Renderers for Sprites and Lines
            _renderLinesBuffer = new Direct3D10LinesRenderBuffer(7680 * 1024, _d3d10Device, _effect2D);
            _renderSpritesBuffer = new Direct3D10SpritesRenderBuffer(512 * 1024, _d3d10Device, _effect2D);
            _renderPolygonsBuffer = new Direct3D10PolygonsRenderBuffer(1 * 1024 * 1024, _d3d10Device, _effect2D);
            _gammaSeriesBuffer= new Direct3D10GammaSeriesRenderBuffer(1 * 1024 * 1024, _d3d10Device, _effect2D);
            _renderEllipsesBuffer = new Direct3D10EllipsesRenderBuffer(16 * 1024 * 1024, _d3d10Device, _effect2D);
            _renderPixelsBuffer = new Direct3D10PixelsRenderBuffer(512 * 1024, _d3d10Device, _effect2D);
            _renderMeshBuffer = new Direct3D10MeshRenderBuffer(0x00800000, _d3d10Device, _effect3D);

            // The disabled state is bound only briefly, because line 350 replaces it with the
            // depth-enabled state before initialization ends.
            _d3d10Device.OutputMerger.SetDepthStencilState(_depthDisabledStencilState, 1);

            var rasterizerDesc = new RasterizerStateDescription();
            rasterizerDesc.CullMode = CullMode.None;
            rasterizerDesc.DepthBias = 0;
            rasterizerDesc.DepthBiasClamp = 0;
            rasterizerDesc.FillMode = FillMode.Solid;
            rasterizerDesc.IsAntialiasedLineEnabled = false;
            // With no culling this flag has no effect. It matters for the cull-back copy made from
            // the same description, where counter-clockwise triangles count as front faces.
            rasterizerDesc.IsFrontCounterClockwise = true;
            rasterizerDesc.IsMultisampleEnabled = false;
            rasterizerDesc.IsScissorEnabled = false;
            rasterizerDesc.SlopeScaledDepthBias = 0;

            _rasterizerState = new RasterizerState(_d3d10Device, rasterizerDesc);
            _d3d10Device.Rasterizer.State = _rasterizerState;

            // The same description is reused so that the two rasterizer states differ only in cull
            // mode. SetCullingEnabled switches between them.
            rasterizerDesc.CullMode = CullMode.Back;

            _cullBackRasterizerState = new RasterizerState(_d3d10Device, rasterizerDesc);

            // Create the depth stencil renderstates
            var depthStencilDesc = new DepthStencilStateDescription();
            depthStencilDesc.IsDepthEnabled = true;
            depthStencilDesc.DepthWriteMask = DepthWriteMask.All;
            // LessEqual rather than Less lets geometry drawn twice at the same depth, such as an
            // outline over a fill, pass the second time.
            depthStencilDesc.DepthComparison = Comparison.LessEqual;

            // Stencil test parameters
            depthStencilDesc.IsStencilEnabled = false;
            
            _depthEnabledState = new DepthStencilState(_d3d10Device, depthStencilDesc);

            _d3d10Device.OutputMerger.SetDepthStencilState(_depthEnabledState, 0);

            //Create our constant buffers
            _globalConstantsBuffer = new ConstantBuffer<DrawingConstantsForShaders3D>(_d3d10Device);

            // The constant buffer must exist before this call, because RefreshTransforms uploads
            // into it.
            RefreshTransforms();
        }

        /// <summary>
        /// This function setup's our 'Effect' object which is used to compile our Shader's
        /// </summary>
        [Obfuscation(Feature = "encryptconstants", Exclude = true)]
        private void InitializeShaders()
        {
            try
            {
                // Both compiled effect files must be available from ShaderManager. A failure in
                // either is wrapped and rethrown, so the constructor's failure handler receives
                // it.
                var byteCode = ShaderManager.Instance.GetByteCode("Shaders2.fxobj");

                _effect2D = new Effect(_d3d10Device, byteCode);

                var byteCode3D = ShaderManager.Instance.GetByteCode("Shaders3D.fxobj");

                _effect3D = new Effect(_d3d10Device, byteCode3D);
            }
            catch (Exception ex)
            {
                throw new Exception("FFS man rebuild will ya", ex);
            }
        }

        /// <summary>
        /// This function handle's the proper shutdown and cleanup of our Direct3D10 resources
        /// </summary>
        private void ShutdownD3D()
        {
            // Each field is released through RemoveAndDispose in this order. The output window is
            // destroyed only after the swap chain that presents to it has been released.
            _d3d10Device.RemoveAndDispose();
            _swapChain.RemoveAndDispose();
            _factory.RemoveAndDispose();
            _adapter.RemoveAndDispose();
            _output.RemoveAndDispose();
            _effect2D.RemoveAndDispose();
            _effect3D.RemoveAndDispose();
            _depthDisabledStencilState.RemoveAndDispose();
            _renderLinesBuffer.RemoveAndDispose();
            _renderSpritesBuffer.RemoveAndDispose();
            _gammaSeriesBuffer.RemoveAndDispose();
            _renderPolygonsBuffer.RemoveAndDispose();
            _renderEllipsesBuffer.RemoveAndDispose();
            _renderPixelsBuffer.RemoveAndDispose();
            _renderMeshBuffer.RemoveAndDispose();
            _rasterizerState.RemoveAndDispose();
            _cullBackRasterizerState.RemoveAndDispose();
            _currColorTarget.RemoveAndDispose();
            _depthEnabledState.RemoveAndDispose();
            _currDepthStencilTarget.RemoveAndDispose();
            _globalConstantsBuffer.RemoveAndDispose();
            _lineRenderer.RemoveAndDispose();
            _defaultSprite.RemoveAndDispose();
            _dx9Device.RemoveAndDispose();
            _dx9Context.RemoveAndDispose();
            _dx9Texture.RemoveAndDispose();


            if (_dx9Device != null && !_dx9Device.IsDisposed)
                _dx9Device.Dispose();

            if (_dx9Device != null && !_dx9Device.IsDisposed)            
                _dx9Device.Dispose();

            // The window goes last because the swap chain above used it as its output handle.
            DestroyWindow(_mainHandle);
        }

        /// <summary>
        /// Call this function after manipulating the transform matrices so that the new transform's
        /// are reflected in our buffers
        /// </summary>
        public void RefreshTransforms()
        {
            _globalConstants.World = _worldMatrixStack.Top;
            _globalConstants.View = _viewMatrixStack.Top;
            _globalConstants.Projection = _projectionMatrixStack.Top;
            // World is multiplied by View, then by Projection. Swapping the operands would change
            // the result, because matrix multiplication does not commute.
            _globalConstants.WorldView = _worldMatrixStack.Top * _viewMatrixStack.Top;
            _globalConstants.WorldViewProjection = _globalConstants.WorldView * _projectionMatrixStack.Top;
            // The combined matrices are transposed only after WorldViewProjection has been built
            // from the untransposed WorldView. Moving the WorldView transpose above line 432 would
            // corrupt WorldViewProjection.
            _globalConstants.WorldViewProjection.Transpose();
            _globalConstants.WorldView.Transpose();

            //Map our constant buffer and set it's new values
            _globalConstantsBuffer.UpdateValue(_globalConstants);
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern IntPtr CreateWindowEx(
                 int dwExStyle,
                 String lpszClassName,
                 String lpszWindowName,
                 int style,
                 int x, int y,
                 int width, int height,
                 IntPtr hwndParent,
                 IntPtr hMenu,
                 IntPtr hInst,
                 [MarshalAs(UnmanagedType.AsAny)] object pvParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern bool DestroyWindow(IntPtr hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern bool MoveWindow(IntPtr hwnd, int x, int y, int width, int height, bool brepaint);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern bool UpdateWindow(IntPtr hwnd);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern IntPtr GetActiveWindow();

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        internal static extern bool ShowWindow(IntPtr hwnd, int iCmd);


        /// <summary>
        /// Tells the renderer which matrix stack should be operated on when you perform various
        /// Translate, Rotate, PushMatrix, PopMatrix operations
        /// </summary>
        /// <param name="matrixMode"></param>
        public void SetMatrixMode(eMatrixMode matrixMode)
        {
            _matrixMode = matrixMode;

            switch (matrixMode)
            {
                case eMatrixMode.World:
                    _currentMatrixStack = _worldMatrixStack;
                    break;
                case eMatrixMode.View:
                    _currentMatrixStack = _viewMatrixStack;
                    break;
                case eMatrixMode.Projection:
                    _currentMatrixStack = _projectionMatrixStack;
                    break;
                // Any other mode records the value but keeps the previously selected stack. If no
                // stack was ever selected, the stack remains null, and only Push and Pop tolerate
                // that.
                default:
                    break;
            }
        }

        public void SetCullingEnabled(bool _bEnabled)
        {
            // Both states come from one description and differ only in cull mode. Enabling culling
            // discards back faces, which are the clockwise triangles here.
            _d3d10Device.Rasterizer.State = _bEnabled ? _cullBackRasterizerState : _rasterizerState;
        }

        /// <summary>
        /// Gets the current matrix mode
        /// </summary>
        /// <returns></returns>
        public eMatrixMode GetMatrixMode()
        {
            return _matrixMode;
        }


        /// <summary>
        /// Pushes the matrix onto the stack. Affects the stack determined by SetMatrixMode()
        /// </summary>
        public void PushMatrix()
        {
            // Pushing leaves the top value unchanged, so no refresh is done here. Pop does
            // refresh, because the top changes.
            if (_currentMatrixStack != null)
            {
                _currentMatrixStack.Push();
            }
        }

        /// <summary>
        /// Pops the matrix off the stack. Affects the stack determined by SetMatrixMode()
        /// </summary>
        public void PopMatrix()
        {
            if (_currentMatrixStack != null)
            {
                _currentMatrixStack.Pop();
                //Refresh the transform buffer after the projection matrix has had an operation
                //performed on it
                RefreshTransforms();
            }
        }

        /// <summary>
        /// Sets the value of the World Matrix stack Top
        /// </summary>
        /// <param name="transform"></param>
        public void SetWorldMatrix(Matrix transform)
        {
            // The stack top and the CPU constants are updated, but the GPU buffer is not. Call
            // RefreshTransforms before drawing with the DX10 effects.
            _worldMatrixStack.LoadMatrix(transform);
            _globalConstants.World = transform;

            // Optional default rendering. To customize world matrix do so directly into effects.
            _dx9Device.SetTransform(TransformState.World, transform);
        }


        /// <summary>
        /// Gets the value of the World Matrix stack Top
        /// </summary>
        /// <returns></returns>
        public Matrix GetWorldMatrix()
        {
            return _worldMatrixStack.Top;
        }

        /// <summary>
        /// Sets the value of the View Matrix stack Top
        /// </summary>
        /// <param name="transform"></param>
        public void SetViewMatrix(Matrix transform)
        {
            // As with the world matrix, the GPU buffer is updated only by a later
            // RefreshTransforms.
            _viewMatrixStack.LoadMatrix(transform);
            _globalConstants.View = transform;

            // Optional default rendering. To customize view matrix do so directly into effects.
            _dx9Device.SetTransform(TransformState.View, transform);
        }


        /// <summary>
        /// Gets the value of the View Matrix stack Top
        /// </summary>
        /// <returns></returns>
        public Matrix GetViewMatrix()
        {
            return _viewMatrixStack.Top;
        }

        /// <summary>
        /// Sets the value of the Projection Matrix stack Top
        /// </summary>
        /// <param name="transform"></param>
        public void SetProjectionMatrix(Matrix transform)
        {
            // As with the world matrix, the GPU buffer is updated only by a later
            // RefreshTransforms.
            _projectionMatrixStack.LoadMatrix(transform);
            _globalConstants.Projection = transform;

            // Optional default rendering. To customize projection matrix do so directly into effects.
            _dx9Device.SetTransform(TransformState.Projection, transform);
        }


        /// <summary>
        /// Gets the value of the Projection Matrix stack Top
        /// </summary>
        /// <returns></returns>
        public Matrix GetProjectionMatrix()
        {
            return _projectionMatrixStack.Top;
        }
        /// <summary>
        /// Translates the selected matrix stack in terms of the current world space
        /// </summary>
        /// <param name="fX"></param>
        /// <param name="fY"></param>
        /// <param name="fZ"></param>
        public void Translate(float fX, float fY, float fZ)
        {
            // SetMatrixMode must have selected World, View or Projection before any of the stack
            // operations below. Unlike Push and Pop, they do not check for a null stack.
            _currentMatrixStack.Translate(fX, fY, fZ);
            RefreshTransforms();
        }
        /// <summary>
        /// Translates the selected matrix stack in terms of the current local space
        /// </summary>
        /// <param name="fX"></param>
        /// <param name="fY"></param>
        /// <param name="fZ"></param>
        public void TranslateLocal(float fX, float fY, float fZ)
        {
            _currentMatrixStack.TranslateLocal(fX, fY, fZ);
            RefreshTransforms();
        }

        /// <summary>
        /// Rotates the given around a vector formed from fX, fY, fZ
        /// </summary>
        /// <param name="fAangleInDegrees"></param>
        /// <param name="fX"></param>
        /// <param name="fY"></param>
        /// <param name="fZ"></param>
        public void Rotate(float fAangleInDegrees, float fX, float fY, float fZ)
        {
            _currentMatrixStack.RotateAxis(new Vector3(fX, fY, fZ), fAangleInDegrees);
            RefreshTransforms();
        }
        /// <summary>
        /// Rotates the given around a vector formed from fX, fY, fZ, applying the transform to the local stack
        /// </summary>
        /// <param name="fAangleInDegrees"></param>
        /// <param name="fX"></param>
        /// <param name="fY"></param>
        /// <param name="fZ"></param>
        public void RotateLocal(float fAangleInDegrees, float fX, float fY, float fZ)
        {
            _currentMatrixStack.RotateAxisLocal(new Vector3(fX, fY, fZ), fAangleInDegrees);
            RefreshTransforms();
        }

        /// <summary>
        /// Scales the given around a vector formed from fX, fY, fZ
        /// </summary>
        /// <param name="fX"></param>
        /// <param name="fY"></param>
        /// <param name="fZ"></param>
        public void Scale(float fX, float fY, float fZ)
        {
            _currentMatrixStack.Scale(fX, fY, fZ);
            RefreshTransforms();
        }
        /// <summary>
        /// Scales the given around a vector formed from fX, fY, fZ, applying it to the local stack
        /// </summary>
        /// <param name="fX"></param>
        /// <param name="fY"></param>
        /// <param name="fZ"></param>
        public void ScaleLocal(float fX, float fY, float fZ)
        {
            _currentMatrixStack.ScaleLocal(fX, fY, fZ);
            RefreshTransforms();
        }
       
        /// <summary>
        /// Multiplies the given matrix against the other stack locally
        /// </summary>
        /// <param name="matrix"></param>
        public void MultMatrix(Matrix matrix)
        {
            // The matrix is applied locally, meaning it is combined on the local side of the
            // current top, in the same way as the other Local operations.
            _currentMatrixStack.MultiplyMatrixLocal(matrix);
            RefreshTransforms();
        }
        
        /// <summary>
        /// Loads the given matric into the top of the stack
        /// </summary>
        /// <param name="matrix"></param>
        public void LoadMatrix(Matrix matrix)
        {
            _currentMatrixStack.LoadMatrix(matrix);
            RefreshTransforms();
        }

        /// <summary>
        /// Loads the identity matric into the top of the stack
        /// </summary>
        public void LoadIdentity()
        {
            _currentMatrixStack.LoadIdentity();
            RefreshTransforms();
        } 
    }
}
