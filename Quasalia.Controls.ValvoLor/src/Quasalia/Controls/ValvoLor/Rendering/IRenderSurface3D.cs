using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Quasalia.Controls.SciChart.Rendering.Common;
using Quasalia.Controls.SciChart.Visuals;
using Quasalia.Controls.ValvoLor.Context.D3D10;
using Quasalia.Controls.ValvoLor.Model;
using Quasalia.Controls.ValvoLor.Visuals;
using Quasalia.Controls.ValvoLor.Visuals.RenderableSeries;

namespace Quasalia.Controls.ValvoLor.Rendering
{
    /// <summary>
    /// A RenderSurface is a control which renders data viz
    /// </summary>
    public interface IRenderSurface3D : IRenderSurface, IDisposable, IHitTestable, IInvalidatableElement
    {
        /// <summary>
        /// Adds several series at once; this overload sits beside the single-series AddSeries
        /// declared below.
        /// </summary>
        void AddSeries(IEnumerable<IRenderableSeries3D> renderableSeries);

        /// <summary>
        /// A list of RenderableSeries which are hosted on this Surface
        /// </summary>
        ReadOnlyCollection<IRenderableSeries3D> ChildSeries { get; }

        /// <summary>
        /// Gets the state of containing the renderable series on this RenderSurface
        /// </summary>
        bool ContainsSeries(IRenderableSeries3D renderableSeries);

        /// <summary>
        /// Adds a series to be rendered onto this render surface
        /// </summary>
        void AddSeries(IRenderableSeries3D renderableSeries);

        /// <summary>
        /// Removes a series so it is no longer rendered onto this RenderSurface
        /// </summary>
        void RemoveSeries(IRenderableSeries3D renderableSeries);


        /// <summary>
        /// Returns the 3D render context this surface draws through.
        /// </summary>
        IRenderContext3D GetRenderContext();
    }
}
