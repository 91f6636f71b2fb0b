/*
 * Resampling contract: a count, a ResamplingMode, a test on an IndexRange with an int, a variant
 * for another mode, and two list-producing overloads.
 */
using Quasalia.Controls.SciChart.Numerics;
using System.Collections;

namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface AspectInvoker
	{
		int ViewReference
		{
			get;
		}
		ResamplingMode SelectClient
		{
			get;
		}
		bool SearchOptions(IndexRange uriInstance, int windowCache);
		AspectInvoker HideDialog(ResamplingMode uriInstance);
		IList DeployToolbar(IList uriInstance, int windowCache);
		IList DeployToolbar(IList uriInstance, IndexRange windowCache, int lastKeywords);
	}
}
