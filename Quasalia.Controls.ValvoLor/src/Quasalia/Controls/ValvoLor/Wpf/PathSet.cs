/*
 * Owns one Direct3D 10 device, created on a hidden 1024x768 window, together with its swap chain,
 * two effects, the shared drawers, depth and rasterizer states and a constant buffer of transform
 * matrices. The static JoinControl(int, int) creates Instance and the static BuildMenuItem()
 * releases it; in between, render contexts borrow the drawers and call the binding, clear,
 * viewport and state setters. Three matrix stacks hold the world, view and projection matrices.
 * CopyBuilder(TextFileSettings) picks which stack the translate, rotate, scale and load methods
 * change, and those methods call OpenComponent to recompute the products and upload them. A
 * Direct3D 9Ex device is also created when WindowToken.BuildMenuItem() returns false.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using SharpDX;
using SharpDX.D3DCompiler;
using SharpDX.Direct3D10;
using SharpDX.DXGI;
using Rectangle = SharpDX.Rectangle;
using Quasalia.Controls.ValvoLor.Common;
using Quasalia.Controls.ValvoLor.Rendering;
using Device = SharpDX.Direct3D10.Device;
namespace Quasalia.Controls.ValvoLor.Wpf
{
	/// <summary>
	/// Process-wide holder, reached through the static Instance, of the hidden Direct3D 10 device, its
	/// swap chain, effects, drawers, render states and the world, view and projection matrix
	/// stacks.
	/// </summary>
	internal class PathSet
	{
		/// <summary>
		/// These user32 imports share overload names; the EntryPoint value gives the Win32 function
		/// each one binds.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "MoveWindow", CharSet = CharSet.Unicode)]
		internal static extern bool JoinControl(IntPtr hWnd, int x, int y, int width, int height, bool repaint);

		[DllImport("user32.dll", EntryPoint = "UpdateWindow", CharSet = CharSet.Unicode)]
		internal static extern bool JoinControl(IntPtr hWnd);

		[DllImport("user32.dll", EntryPoint = "GetActiveWindow", CharSet = CharSet.Unicode)]
		internal static extern IntPtr hv();

		[DllImport("user32.dll", EntryPoint = "ShowWindow", CharSet = CharSet.Unicode)]
		internal static extern bool CopyBuilder(IntPtr hWnd, int command);

		internal const int firstFont = 0x40000000;

		internal const int currentValues = 268435456;

		internal const int currentId = 1;

		internal const int containerInstance = 2;

		internal const int lineList = 0;

		internal const int parentQuery = 1;

		internal const int lastNames = 2097152;

		internal const int logCount = 8388608;

		internal const int sessionToken = 15;

		public SharpDX.Color4 cz = new SharpDX.Color4(0f, 0f, 0f, 0f);

		public SharpDX.Direct3D10.Device1 cx;

		public SwapChain cy;

		public Factory da;

		public Adapter db;

		public Output dc;

		public Effect dd;

		public Effect de;

		private DepthStencilState depthDisabledState;

		public int colorEnabled;

		public int nextNode;

		public DialogInvoker dg;

		public TemplateScope dh;

		public ServerSettings di;

		public TextFileTree dj;

		public ProjectFactory dk;

		public TextFileList dl;

		private RasterizerState noCullRasterizerState;

		private RasterizerState backCullRasterizerState;

		/// <summary>
		/// Kept so the depth overload can rebind it next to the depth view, and so clears can
		/// target it.
		/// </summary>
		private RenderTargetView renderTargetView;

		private DepthStencilState depthEnabledState;

		private DepthStencilView depthStencilView;

		private IntPtr windowHandle;

		/// <summary>
		/// Last mode passed to CopyBuilder(TextFileSettings), returned by hs even when that mode
		/// selected no stack.
		/// </summary>
		private TextFileSettings matrixMode;

		private MatrixStack worldStack = new MatrixStack();

		private MatrixStack viewStack = new MatrixStack();

		private MatrixStack projectionStack = new MatrixStack();

		/// <summary>
		/// Null until CopyBuilder(TextFileSettings) selects a stack; the push and pop methods check
		/// for null, but the translate, rotate, scale and load methods do not.
		/// </summary>
		private MatrixStack currentStack;

		public Process<DatabaseStack> _globalConstantsBuffer;

		public DatabaseStack _globalConstants = default(DatabaseStack);

		private static int referenceCount;

		public static PathSet Instance;

		public SharpDX.Direct3D9.DeviceEx _dx9Device;

		private SharpDX.Direct3D9.Direct3DEx direct3D;

		public SharpDX.Direct3D9.Texture _dx9Texture;

		[DllImport("user32.dll", EntryPoint = "GetDesktopWindow")]
		private static extern IntPtr GetDesktopWindow();

		[DllImport("user32.dll", EntryPoint = "CreateWindowEx", CharSet = CharSet.Unicode)]
		internal static extern IntPtr CopyBuilder(int exStyle, string className, string windowName, int style, int x, int y, int width, int height, IntPtr parent, IntPtr menu, IntPtr instance, [MarshalAs(UnmanagedType.AsAny)] object param);

		[DllImport("user32.dll", EntryPoint = "DestroyWindow", CharSet = CharSet.Unicode)]
		internal static extern bool CopyBuilder(IntPtr hWnd);

		private PathSet(int colorEnabledValue, int nextNodeValue)
		{
			colorEnabled = colorEnabledValue;
			nextNode = nextNodeValue;
			try
			{
				// If any step fails, whatever was created so far is released before the exception
				// is rethrown, and Instance stays unassigned because the constructor never
				// returns.
				Initialize();
			}
			catch
			{
				ReleaseResources();
				throw;
			}
		}

		public void hr()
		{
			// Releases every resource without changing Instance or referenceCount.
			ReleaseResources();
		}

		/// <summary>
		/// Creates Instance only while referenceCount is zero. Later calls return without incrementing,
		/// so the count never exceeds one here.
		/// </summary>
		public static void JoinControl(int colorEnabledValue, int nextNodeValue)
		{
			if (referenceCount != 0)
			{
				return;
			}
			Instance = new PathSet(colorEnabledValue, nextNodeValue);
			referenceCount++;
		}

		/// <summary>
		/// Decrements the count, and disposes and clears Instance once the count reaches zero.
		/// Calls at zero do nothing.
		/// </summary>
		public static void BuildMenuItem()
		{
			if (referenceCount <= 0)
			{
				return;
			}
			referenceCount--;
			if (referenceCount == 0)
			{
				Disposer.RemoveAndDispose(Instance);
				Instance = null;
			}
		}

		public void CopyBuilder(RenderTargetView view)
		{
			// Binds the color view alone; a following depth-view call rebinds it together with the
			// depth view.
			renderTargetView = view;
			cx.OutputMerger.SetTargets(renderTargetView);
		}

		public void CopyBuilder(DepthStencilView view)
		{
			depthStencilView = view;
			cx.OutputMerger.SetTargets(view, renderTargetView);
		}

		public void CopyBuilder(Color4 color)
		{
			// Both stored views must already be set; depth is cleared to 1 and stencil to 0.
			cx.ClearRenderTargetView(renderTargetView, color);
			cx.ClearDepthStencilView(depthStencilView, DepthStencilClearFlags.Depth | DepthStencilClearFlags.Stencil, 1f, 0);
		}

		/// <summary>
		/// Writes the size through the static Instance, not through this instance.
		/// </summary>
		public void ShowOptions(int x, int y, int width, int height)
		{
			// Depth range is 0 to 1. Example: ShowOptions(0, 0, 800, 600) sets a full 800 by 600
			// viewport and a constant-buffer Viewport of (800, 600, 0, 0).
			cx.Rasterizer.SetViewports(new SharpDX.Viewport(x, y, width, height, 0f, 1f));
			Instance._globalConstants.Viewport = new Vector4(width, height, 0f, 0f);
		}

		public void CopyBuilder(bool depthEnabled)
		{
			// Both states use stencil reference 0; they differ only in whether depth is tested and
			// written.
			if (depthEnabled)
			{
				cx.OutputMerger.SetDepthStencilState(depthEnabledState, 0);
			}
			else
			{
				cx.OutputMerger.SetDepthStencilState(depthDisabledState, 0);
			}
		}

		private void CreateD3D9Device()
		{
			direct3D = new SharpDX.Direct3D9.Direct3DEx();
			SharpDX.Direct3D9.PresentParameters presentParameters = new SharpDX.Direct3D9.PresentParameters();
			// The desktop window is used as the device window; Multithreaded allows calls from
			// several threads, and FpuPreserve keeps the thread's floating-point mode unchanged.
			presentParameters.Windowed = true;
			presentParameters.SwapEffect = SharpDX.Direct3D9.SwapEffect.Discard;
			presentParameters.DeviceWindowHandle = GetDesktopWindow();
			presentParameters.PresentationInterval = SharpDX.Direct3D9.PresentInterval.Default;
			SharpDX.Direct3D9.PresentParameters presentParameters2 = presentParameters;
			_dx9Device = new SharpDX.Direct3D9.DeviceEx(direct3D, 0, SharpDX.Direct3D9.DeviceType.Hardware, IntPtr.Zero, SharpDX.Direct3D9.CreateFlags.HardwareVertexProcessing | SharpDX.Direct3D9.CreateFlags.Multithreaded | SharpDX.Direct3D9.CreateFlags.FpuPreserve, presentParameters2);
		}

		private void Initialize()
		{
			// The Direct3D 9Ex device is made only when this check returns false; ReleaseResources
			// disposes it only if it exists.
			if (!Quasalia.Controls.SciChart.Wpf.WindowToken.BuildMenuItem())
			{
				CreateD3D9Device();
			}
			DeviceCreationFlags deviceCreationFlags = DeviceCreationFlags.BgraSupport;
			// Hidden window used as the swap chain's output handle; ShowWindow with command 0
			// keeps it hidden.
			windowHandle = CopyBuilder(0, SymbolList.CopyBuilder(2350), "", 0, 0, 0, 1024, 768, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, 0);
			bool flag = CopyBuilder(windowHandle, 0);
			SharpDX.DXGI.SwapChainDescription swapChainDescription = default(SharpDX.DXGI.SwapChainDescription);
			swapChainDescription.ModeDescription.Format = Format.R8G8B8A8_UNorm;
			swapChainDescription.ModeDescription.Width = 1024;
			swapChainDescription.ModeDescription.Height = 768;
			swapChainDescription.ModeDescription.RefreshRate.Denominator = 1;
			swapChainDescription.ModeDescription.RefreshRate.Numerator = 60;
			swapChainDescription.SampleDescription.Count = 1;
			swapChainDescription.SampleDescription.Quality = 0;
			swapChainDescription.Usage = (Usage.RenderTargetOutput | Usage.BackBuffer);
			swapChainDescription.BufferCount = 1;
			swapChainDescription.OutputHandle = windowHandle;
			swapChainDescription.IsWindowed = true;
			swapChainDescription.SwapEffect = SwapEffect.Discard;
			swapChainDescription.Flags = SwapChainFlags.AllowModeSwitch;
			DriverType driverType = DriverType.Hardware;
			// Hardware device at feature level 10.0 with BGRA support, created together with a
			// single-buffered, windowed, non-multisampled swap chain that matches the window size.
			SharpDX.Direct3D10.Device1.CreateWithSwapChain(driverType, deviceCreationFlags, swapChainDescription, SharpDX.Direct3D10.FeatureLevel.Level_10_0, out cx, out cy);
			da = new Factory();
			db = da.GetAdapter(0);
			// First throws if adapter 0 has no outputs, which aborts construction.
			dc = db.Outputs.First();
			// The effects must exist before the drawers, which receive them in their constructors;
			// the 3D drawer gets the second effect and the others get the first.
			LoadEffects();
			depthDisabledState = new DepthStencilState(cx, new DepthStencilStateDescription
			{
				DepthWriteMask = DepthWriteMask.Zero,
				IsDepthEnabled = false
			});
			dg = new DialogInvoker(7864320, cx, dd);
			dh = new TemplateScope(524288, cx, dd);
			di = new ServerSettings(1048576, cx, dd);
			dj = new TextFileTree(16777216, cx, dd);
			dk = new ProjectFactory(524288, cx, dd);
			dl = new TextFileList(8388608, cx, de);
			// Initial depth state has depth off, with stencil reference 1 rather than the 0 used
			// by CopyBuilder(bool).
			cx.OutputMerger.SetDepthStencilState(depthDisabledState, 1);
			RasterizerStateDescription rasterizerDescription = default(RasterizerStateDescription);
			rasterizerDescription.CullMode = CullMode.None;
			rasterizerDescription.DepthBias = 0;
			rasterizerDescription.DepthBiasClamp = 0f;
			rasterizerDescription.FillMode = FillMode.Solid;
			rasterizerDescription.IsAntialiasedLineEnabled = false;
			// Counter-clockwise triangles face front, so the back-culling state below drops
			// clockwise ones.
			rasterizerDescription.IsFrontCounterClockwise = true;
			rasterizerDescription.IsMultisampleEnabled = false;
			rasterizerDescription.IsScissorEnabled = false;
			rasterizerDescription.SlopeScaledDepthBias = 0f;
			noCullRasterizerState = new RasterizerState(cx, rasterizerDescription);
			cx.Rasterizer.State = noCullRasterizerState;
			// The same description is reused, so only the cull mode differs between the two
			// states; the no-cull state stays active until JoinControl(bool) switches it.
			rasterizerDescription.CullMode = CullMode.Back;
			backCullRasterizerState = new RasterizerState(cx, rasterizerDescription);
			DepthStencilStateDescription depthStencilDescription = default(DepthStencilStateDescription);
			depthStencilDescription.IsDepthEnabled = true;
			depthStencilDescription.DepthWriteMask = DepthWriteMask.All;
			// LessEqual lets geometry at exactly the cleared depth of 1 still pass.
			depthStencilDescription.DepthComparison = Comparison.LessEqual;
			depthStencilDescription.IsStencilEnabled = false;
			depthEnabledState = new DepthStencilState(cx, depthStencilDescription);
			_globalConstantsBuffer = new Process<DatabaseStack>(cx);
			// Uploads the matrices from the newly created stacks, so the buffer holds data before
			// any draw.
			OpenComponent();
		}

		private void LoadEffects()
		{
			try
			{
				// Both effects are read as precompiled bytecode; any failure is rethrown wrapped,
				// with the original exception as the inner one.
				ShaderBytecode shaderBytecode = IconSerializer.a_.CopyBuilder(SymbolList.CopyBuilder(2363));
				dd = new Effect(cx, (byte[])shaderBytecode, SharpDX.D3DCompiler.EffectFlags.None, null);
				ShaderBytecode shaderBytecode2 = IconSerializer.a_.CopyBuilder(SymbolList.CopyBuilder(2392));
				de = new Effect(cx, (byte[])shaderBytecode2, SharpDX.D3DCompiler.EffectFlags.None, null);
			}
			catch (Exception ex)
			{
				throw new Exception(SymbolList.CopyBuilder(2423), ex);
			}
		}

		private void ReleaseResources()
		{
			// Releases in dependency order: states and drawers first, then the DXGI objects,
			// effects and constant buffer, and the swap chain and device last.
			Disposer.RemoveAndDispose(backCullRasterizerState);
			Disposer.RemoveAndDispose(noCullRasterizerState);
			Disposer.RemoveAndDispose(depthEnabledState);
			Disposer.RemoveAndDispose(depthDisabledState);
			Disposer.RemoveAndDispose(dg);
			Disposer.RemoveAndDispose(dk);
			Disposer.RemoveAndDispose(di);
			Disposer.RemoveAndDispose(dh);
			Disposer.RemoveAndDispose(dj);
			Disposer.RemoveAndDispose(dl);
			dj = null;
			dg = null;
			di = null;
			dh = null;
			dl = null;
			Disposer.RemoveAndDispose(dc);
			Disposer.RemoveAndDispose(db);
			Disposer.RemoveAndDispose(da);
			Disposer.RemoveAndDispose(de);
			Disposer.RemoveAndDispose(dd);
			Disposer.RemoveAndDispose(_globalConstantsBuffer);
			Disposer.RemoveAndDispose(cy);
			Disposer.RemoveAndDispose(cx);
			// The Direct3D 9 device is disposed before the Direct3DEx object it was made from;
			// either may be absent.
			if (_dx9Device != null && !_dx9Device.IsDisposed)
			{
				_dx9Device.Dispose();
			}
			if (direct3D != null && !direct3D.IsDisposed)
			{
				direct3D.Dispose();
			}
			// The hidden window is destroyed after every Direct3D object.
			bool flag = CopyBuilder(windowHandle);
		}

		/// <summary>
		/// Recomputes the derived matrices: containerInstance = world*view and lineList =
		/// world*view*projection. Both are transposed before the upload. Run this after any stack
		/// change; the three Load setters below update _globalConstants but do not upload.
		/// </summary>
		public void OpenComponent()
		{
			_globalConstants.World = worldStack.Top;
			_globalConstants.View = viewStack.Top;
			_globalConstants.Projection = projectionStack.Top;
			// Example: with an identity world and a view that translates by (0, 0, 5), WorldView
			// is that translation and WorldViewProjection is it times the projection. World, View
			// and Projection are stored untransposed; only the two products are transposed.
			_globalConstants.WorldView = worldStack.Top * viewStack.Top;
			_globalConstants.WorldViewProjection = _globalConstants.WorldView * projectionStack.Top;
			_globalConstants.WorldViewProjection.Transpose();
			_globalConstants.WorldView.Transpose();
			_globalConstantsBuffer.UpdateValue(_globalConstants);
		}

		public void CopyBuilder(TextFileSettings mode)
		{
			matrixMode = mode;
			// Values other than the three listed still update matrixMode but leave currentStack
			// unchanged.
			switch (mode)
			{
			case TextFileSettings.firstFont:
				currentStack = worldStack;
				return;
			case TextFileSettings.currentValues:
				currentStack = viewStack;
				return;
			case TextFileSettings.currentId:
				currentStack = projectionStack;
				return;
			default:
				return;
			}
		}

		public void JoinControl(bool cullBackFaces)
		{
			RasterizerState rasterizerState;
			// false selects the no-cull state and true the back-cull state.
			if (!cullBackFaces)
			{
				rasterizerState = noCullRasterizerState;
			}
			else
			{
				rasterizerState = backCullRasterizerState;
			}
			cx.Rasterizer.State = rasterizerState;
		}

		public TextFileSettings hs()
		{
			return matrixMode;
		}

		public void AttachXmlFile()
		{
			// Unlike the pop, a push does not call OpenComponent.
			if (currentStack != null)
			{
				currentStack.Push();
			}
		}

		public void AllocateToolbox()
		{
			if (currentStack != null)
			{
				// The pop changes the top, so the constants are recomputed and uploaded at once.
				currentStack.Pop();
				OpenComponent();
			}
		}

		/// <summary>
		/// Replaces the top of the world stack and updates _globalConstants without uploading. It takes effect at
		/// the next OpenComponent.
		/// </summary>
		public void CopyBuilder(Matrix world)
		{
			worldStack.LoadMatrix(world);
			_globalConstants.World = world;
		}

		public Matrix ht()
		{
			return worldStack.Top;
		}

		/// <summary>
		/// Like the world setter, this loads the view stack directly, whatever stack is selected,
		/// and waits for the next OpenComponent to upload.
		/// </summary>
		public void JoinControl(Matrix view)
		{
			viewStack.LoadMatrix(view);
			_globalConstants.View = view;
		}

		public Matrix JoinControl()
		{
			return viewStack.Top;
		}

		/// <summary>
		/// Loads the projection stack directly, whatever stack is selected; not uploaded until the
		/// next OpenComponent.
		/// </summary>
		public void BuildMenuItem(Matrix projection)
		{
			projectionStack.LoadMatrix(projection);
			_globalConstants.Projection = projection;
		}

		public Matrix hu()
		{
			return projectionStack.Top;
		}

		/// <summary>
		/// Each transform below changes the selected stack's top and uploads at once; with no stack
		/// selected, currentStack is null and the call throws NullReferenceException.
		/// </summary>
		public void CopyBuilder(float x, float y, float z)
		{
			currentStack.Translate(x, y, z);
			OpenComponent();
		}

		public void JoinControl(float x, float y, float z)
		{
			currentStack.TranslateLocal(x, y, z);
			OpenComponent();
		}

		public void InsertDeployment(float angle, float x, float y, float z)
		{
			currentStack.RotateAxis(new Vector3(x, y, z), angle);
			OpenComponent();
		}

		public void ExitReference(float angle, float x, float y, float z)
		{
			currentStack.RotateAxisLocal(new Vector3(x, y, z), angle);
			OpenComponent();
		}

		public void BuildMenuItem(float x, float y, float z)
		{
			currentStack.Scale(x, y, z);
			OpenComponent();
		}

		public void ShowOptions(float x, float y, float z)
		{
			currentStack.ScaleLocal(x, y, z);
			OpenComponent();
		}

		public void ShowOptions(Matrix matrix)
		{
			currentStack.MultiplyMatrixLocal(matrix);
			OpenComponent();
		}

		public void ResolveGroup(Matrix matrix)
		{
			// Replaces the top of whichever stack is selected, unlike the three typed setters
			// above, each of which always targets a fixed stack.
			currentStack.LoadMatrix(matrix);
			OpenComponent();
		}

		public void CopyPane()
		{
			// Resets the selected stack's top to identity and uploads.
			currentStack.LoadIdentity();
			OpenComponent();
		}
	}
}
