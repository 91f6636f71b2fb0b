/*
 * Float counterpart of AssemblyStack: three methods return float arrays with an extra out int,
 * plus a FunctionQueue property.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface MenuItemContext
	{
		float[] ViewReference(int uriInstance, int windowCache, int lastKeywords, out int categoryDisposed);
		float[] SelectClient(out int uriInstance);
		float[] SearchOptions(out int uriInstance);
		FunctionQueue HideDialog
		{
			get;
		}
	}
}
