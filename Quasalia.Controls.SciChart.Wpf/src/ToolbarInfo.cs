/*
 * Base of FunctionQueue: a read-write ConfigTable, three read-only ints, int lookups, and getters
 * for a ConditionFactory and a BitmapDesigner.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface ToolbarInfo
	{
		ConfigTable ViewReference
		{
			get;
			set;
		}
		int SelectClient
		{
			get;
		}
		int SearchOptions
		{
			get;
		}
		int HideDialog
		{
			get;
		}
		ConditionFactory DeployToolbar();
		int HideStore(int uriInstance);
		int EnableStream(int uriInstance, int windowCache);
		BitmapDesigner GenerateAssembly();
		void CheckGroup();
	}
}
