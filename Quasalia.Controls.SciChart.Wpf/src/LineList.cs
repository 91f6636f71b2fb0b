/*
 * Combines IPointSeries, IPoint2DSeries and EditorType, enumerates IPoint and Point2D, and exposes
 * a SymbolLoader<double>.
 */
using Quasalia.Controls.SciChart.Model.DataSeries;
using System.Collections.Generic;

namespace Quasalia.Controls.SciChart.Wpf
{
	internal interface LineList : IEnumerable<IPoint>, System.Collections.IEnumerable, IEnumerable<Point2D>, IPointSeries, IPoint2DSeries, EditorType
	{
		SymbolLoader<double> SearchOptions
		{
			get;
		}
	}
}
