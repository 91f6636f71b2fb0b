/*
 * A parameterless method, and one taking a BookmarkSet array and four ints.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface PackageSet
	{
		void GenerateAssembly();
		void CheckGroup(BookmarkSet[] uriInstance, int windowCache, int lastKeywords, int categoryDisposed, int fontSet);
	}
}
