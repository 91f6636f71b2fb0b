/*
 * Contract over one type parameter: three read-only values, operations combining two or three
 * values into one, a test on one value and a conversion to double.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface ActivityStack<uriInstance>
	{
		uriInstance ViewReference
		{
			get;
		}
		uriInstance SelectClient
		{
			get;
		}
		uriInstance SearchOptions
		{
			get;
		}
		uriInstance HideDialog(uriInstance p0, uriInstance windowCache);
		uriInstance DeployToolbar(uriInstance p0, uriInstance windowCache);
		uriInstance HideStore(uriInstance p0, uriInstance windowCache, uriInstance lastKeywords);
		bool EnableStream(uriInstance p0);
		uriInstance GenerateAssembly(uriInstance p0, uriInstance windowCache);
		uriInstance CheckGroup(uriInstance p0);
		double OpenResource(uriInstance p0);
		uriInstance DeployReference(uriInstance p0, uriInstance windowCache);
		/// <summary>
		/// Overload of DeployReference whose second operand is a double rather than the type
		/// parameter.
		/// </summary>
		uriInstance DeployReference(uriInstance p0, double windowCache);
		uriInstance PublishPciture(uriInstance p0, uriInstance windowCache);
		/// <summary>
		/// Both ref methods return a value and may also overwrite the caller's variable.
		/// </summary>
		uriInstance DisposeMethod(ref uriInstance p0);
		uriInstance DisposeCondition(ref uriInstance p0);
	}
}
