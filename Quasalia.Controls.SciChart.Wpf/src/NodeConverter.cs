/*
 * A parameterless method, and one taking a ResourceResolver array and four ints.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface NodeConverter
	{
		void ViewReference();
		void SelectClient(ResourceResolver[] uriInstance, int windowCache, int lastKeywords, int categoryDisposed, int fontSet);
	}
}
