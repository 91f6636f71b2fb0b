/*
 * Same shape as BuilderLoader, except that its two out-parameter methods return int pairs instead
 * of float or double pairs.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface ControlConverter
	{
		void ViewReference(double uriInstance, double windowCache, int lastKeywords);
		void SelectClient(out int uriInstance, out int windowCache);
		void SearchOptions();
		FileEventArgs HideDialog();
		void HideDialog(FileEventArgs uriInstance);
		void DeployToolbar(double uriInstance, double windowCache, int lastKeywords);
		void HideStore(out int uriInstance, out int windowCache);
	}
}
