/*
 * Int-based methods, two returning a DriveSite and one a byte array, plus parameterless calls and
 * methods taking one to three ints.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface TextFileInfo
	{
		void ViewReference(int uriInstance);
		void SelectClient(int uriInstance, int windowCache);
		void SearchOptions();
		int HideDialog();
		DriveSite DeployToolbar();
		DriveSite HideStore();
		int EnableStream();
		byte[] GenerateAssembly();
		void CheckGroup(int uriInstance, int windowCache);
		void OpenResource(int uriInstance, int windowCache, int lastKeywords);
	}
}
