/*
 * Takes two doubles and an int in two methods, returns float or double pairs through out, and gets
 * or sets a FileEventArgs.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface BuilderLoader
	{
		void ViewReference(double uriInstance, double windowCache, int lastKeywords);
		void SelectClient(out float uriInstance, out float windowCache);
		void SearchOptions();
		FileEventArgs HideDialog();
		void HideDialog(FileEventArgs uriInstance);
		void DeployToolbar(double uriInstance, double windowCache, int lastKeywords);
		void HideStore(out double uriInstance, out double windowCache);
	}
}
