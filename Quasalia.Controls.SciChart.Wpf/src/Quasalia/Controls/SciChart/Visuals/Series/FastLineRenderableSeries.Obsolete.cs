/*
 * Keeps an obsolete line series type that compiles but cannot be used. Its Obsolete attribute
 * points callers to FastLineRenderableSeries, and its constructor throws, so any code that still
 * references the type fails when it runs rather than drawing anything.
 */
using System;

using Quasalia.Controls.SciChart.ChartModifiers;
using Quasalia.Controls.SciChart.DataPoints;
using Quasalia.Controls.SciChart.ExceptionHandling;
using Quasalia.Controls.SciChart.Exceptions;
using Quasalia.Controls.SciChart.Model;
using Quasalia.Controls.SciChart.Model.DataSeries;
using Quasalia.Controls.SciChart.Numerics.CoordinateCalculators;
using Quasalia.Controls.SciChart.Numerics.CoordinateProvider;
using Quasalia.Controls.SciChart.Numerics.PointMarkers;
using Quasalia.Controls.SciChart.RenderableSeriesArea;
using Quasalia.Controls.SciChart.Rendering.Common;
using Quasalia.Controls.SciChart.Services;
using Quasalia.Controls.SciChart.Utility;
using Quasalia.Controls.SciChart.Utility.Extensions;
using Quasalia.Controls.SciChart.Visuals.Axes;
using Quasalia.Controls.SciChart.Visuals.RenderableSeries;

namespace Quasalia.Controls.SciChart.Visuals.Series
{
    [Obsolete("The type XyLineRenderableSeries is obsolete. Please use FastLineRenderableSeries instead as this now correctly measures X,Y coordinates")]
    public class XyLineRenderableSeries : BaseRenderableSeries
    {
        public XyLineRenderableSeries()
        {
            // This is the only constructor, so every attempt to create an instance fails with the
            // message held in Error_failOnRun.
            throw new Exception(Error_failOnRun);
        }
    }
}
