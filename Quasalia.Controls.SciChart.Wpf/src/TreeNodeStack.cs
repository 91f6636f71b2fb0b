/*
 * Two int counts, a bool, DefaultTickLabel getters with or without a mapping function, one taking
 * a label, and Dispose without inheriting IDisposable.
 */
using Quasalia.Controls.SciChart.Visuals.Axes;
using System;

namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface TreeNodeStack
	{
		int ViewReference
		{
			get;
		}
		int SelectClient
		{
			get;
		}
		bool SearchOptions
		{
			get;
		}
		DefaultTickLabel HideDialog();
		DefaultTickLabel HideDialog(Func<DefaultTickLabel, DefaultTickLabel> uriInstance);
		void DeployToolbar(DefaultTickLabel uriInstance);
		void Dispose();
	}
}
