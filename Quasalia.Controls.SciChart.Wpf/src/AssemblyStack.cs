/*
 * Three methods return byte arrays, each reporting an extra int through out, plus a ControlStack
 * property.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface AssemblyStack
	{
		byte[] ViewReference(int uriInstance, int windowCache, int lastKeywords, out int categoryDisposed);
		byte[] SelectClient(out int uriInstance);
		byte[] SearchOptions(out int uriInstance);
		ControlStack HideDialog
		{
			get;
		}
	}
}
