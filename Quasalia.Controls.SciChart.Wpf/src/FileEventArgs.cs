/*
 * Single method that receives two doubles by reference and may rewrite them.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface FileEventArgs
	{
		void ViewReference(ref double uriInstance, ref double windowCache);
	}
}
