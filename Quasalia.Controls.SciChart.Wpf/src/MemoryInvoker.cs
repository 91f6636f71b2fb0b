/*
 * Generic contract exposing an array of its type and one parameterless action.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface MemoryInvoker<uriInstance>
	{
		uriInstance[] ViewReference
		{
			get;
		}
		void SelectClient();
	}
}
