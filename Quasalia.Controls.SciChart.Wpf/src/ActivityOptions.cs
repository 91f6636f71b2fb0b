/*
 * Single-method contract taking one object argument and returning nothing.
 */

namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface ActivityOptions
	{
		void ViewReference(object uriInstance);
	}
}
