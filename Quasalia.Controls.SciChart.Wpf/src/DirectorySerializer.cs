/*
 * Applies values of a comparable type to an ISeriesColumn. It has two read-only flags and methods
 * taking one value, an index with a value, an index with a sequence, or two ints with a sequence.
 * Two further methods take no arguments.
 */
using Quasalia.Controls.SciChart.Model.DataSeries;
using System;
using System.Collections.Generic;

namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface DirectorySerializer<uriInstance> where uriInstance : IComparable
	{
		bool ViewReference
		{
			get;
		}
		bool SelectClient
		{
			get;
		}
		void SearchOptions(ISeriesColumn<uriInstance> p0, uriInstance windowCache);
		void HideDialog(ISeriesColumn<uriInstance> p0, int windowCache, IEnumerable<uriInstance> lastKeywords);
		void DeployToolbar(ISeriesColumn<uriInstance> p0, int windowCache, uriInstance lastKeywords);
		void HideStore(ISeriesColumn<uriInstance> p0, int windowCache, int lastKeywords, IEnumerable<uriInstance> categoryDisposed);
		void EnableStream();
		void GenerateAssembly();
	}
}
