using System.Collections.ObjectModel;
using Quasalia.Controls.ValvoLor.Modifiers;
using Quasalia.Controls.ValvoLor.Rendering;
using Quasalia.Controls.ValvoLor.Visuals.Axis;
using Quasalia.Controls.ValvoLor.Visuals.RenderableSeries;
using Quasalia.Controls.SciChart.Visuals;

namespace Quasalia.Controls.ValvoLor.Visuals
{
    /// <summary>
    /// Defines a ValvoLorSurface - including a collection of RenderableSeriesCollection to render
    /// </summary>
    public interface IValvoLorSurface :  ISciChartSurfaceBase, ISuspendable, IInvalidatableElement
    {
        /// <summary>
        /// The RenderableSeries which are drawn/rendered onto this <see cref="IValvoLorSurface"/>
        /// </summary>
        ObservableCollection<IRenderableSeries3D> RenderableSeries { get; }

        /// <summary>
        /// The Z-axis of this <see cref="IValvoLorSurface"/>
        /// </summary>
        IAxis3D ZAxis { get; set; }

        /// <summary>
        /// The Y-axis of this <see cref="IValvoLorSurface"/>
        /// </summary>
        IAxis3D YAxis { get; set; }

        /// <summary>
        /// The X-axis of this <see cref="IValvoLorSurface"/>
        /// </summary>
        IAxis3D XAxis { get; set; }

        /// <summary>
        /// Single modifier receiving delegated mouse events from this surface; assign one modifier
        /// to combine behaviours.
        /// </summary>
        IChartModifier3D ChartModifier { get; set; }

        /// <summary>
        /// Gets or sets the camera which consists of the properties of the perspective vision
        /// </summary>
        ICamera Camera { get; set; }

    }
}
