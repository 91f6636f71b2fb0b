/*
 * Returns a ResourceResolver and BookmarkSet values, derives a BookmarkSet from another plus a
 * double, and holds four read-write int properties.
 */
using Quasalia.Controls.SciChart.Visuals.RenderableSeries;

namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface PageTree
	{
		ResourceResolver ViewReference();
		BookmarkSet SelectClient();
		BookmarkSet SearchOptions(BookmarkSet uriInstance, double windowCache);
		int HideDialog
		{
			get;
			set;
		}
		int DeployToolbar
		{
			get;
			set;
		}
		int HideStore
		{
			get;
			set;
		}
		int EnableStream
		{
			get;
			set;
		}
	}
}
