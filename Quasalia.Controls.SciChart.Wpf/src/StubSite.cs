/*
 * The first two members of FormSerializer, offered as a separate contract.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface StubSite
	{
		void ViewReference();
		void SelectClient(double uriInstance, double windowCache, ReferenceOptions.ControlTable lastKeywords);
	}
}
