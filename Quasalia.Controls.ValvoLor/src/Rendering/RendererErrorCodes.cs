namespace Rendering
{
	/// <summary>
	/// Contains specific RendererErrorCode defines for DirectX related to 3D rendering.
	/// </summary>
	internal class RendererErrorCodes : ErrorCodeBase
	{
		public RendererErrorCodes()
		{
		}
		
		/// <summary>
		/// Runs once, before the first instance is created or a static member of this class is
		/// used.
		/// </summary>
		static RendererErrorCodes()
		{
			eq = new Quasalia.Controls.SciChart.Services.RendererErrorCode(r.ep(740));
			er = new Quasalia.Controls.SciChart.Services.RendererErrorCode(r.ep(809));
		}
	}
}
