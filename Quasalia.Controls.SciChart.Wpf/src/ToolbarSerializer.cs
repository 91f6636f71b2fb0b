/*
 * Four int getters, bool checks with or without a TextFileInfo, and overloads taking
 * ConfigEventArgs or FunctionManager, one with an extra int.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface ToolbarSerializer
	{
		int ViewReference();
		int SelectClient();
		int SearchOptions();
		int HideDialog();
		void DeployToolbar(ConfigEventArgs uriInstance);
		bool HideStore(TextFileInfo uriInstance);
		void EnableStream();
		void GenerateAssembly(FunctionManager uriInstance);
		void GenerateAssembly(FunctionManager uriInstance, int windowCache);
		bool CheckGroup();
	}
}
