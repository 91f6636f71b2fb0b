/*
 * Single-method contract taking one object argument and returning nothing.
 */
using Quasalia.Controls.SciChart.Visuals.RenderableSeries;

namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface ActivityOptions
	{
		void ViewReference(object uriInstance);
	}
}
