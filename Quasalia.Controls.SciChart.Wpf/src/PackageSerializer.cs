/*
 * Disposable source that returns an IPen2D for a given WPF Color.
 */
using Quasalia.Controls.SciChart.Rendering.Common;
using System;
using System.Windows.Media;

namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface PackageSerializer : IDisposable
	{
		IPen2D ViewReference(Color uriInstance);
	}
}
