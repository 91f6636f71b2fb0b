/*
 * Same-named overloads read a double, bool, PageHelper, SolutionResolver or NodeResolver with no
 * arguments and take one back as an argument. The rest accept coordinates with a
 * ReferenceOptions.ControlTable or an int. One more returns a ControlTable from two ref doubles.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface FormSerializer
	{
		void ViewReference();
		void SelectClient(double uriInstance, double windowCache, ReferenceOptions.ControlTable lastKeywords);
		void SearchOptions(int uriInstance);
		ReferenceOptions.ControlTable HideDialog(ref double uriInstance, ref double windowCache);
		PageHelper DeployToolbar();
		SolutionResolver HideStore();
		NodeResolver EnableStream();
		void DeployToolbar(PageHelper uriInstance);
		void HideStore(SolutionResolver uriInstance);
		void EnableStream(NodeResolver uriInstance);
		void GenerateAssembly(double uriInstance);
		void CheckGroup(double uriInstance);
		void OpenResource(double uriInstance);
		void DeployReference(double uriInstance);
		void PublishPciture(double uriInstance);
		double GenerateAssembly();
		double CheckGroup();
		double DeployReference();
		double PublishPciture();
		void DisposeMethod(bool uriInstance);
		bool DisposeMethod();
		void DisposeCondition(double uriInstance);
		double DisposeCondition();
	}
}
