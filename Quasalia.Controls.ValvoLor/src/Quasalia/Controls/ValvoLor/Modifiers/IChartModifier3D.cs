using System.ComponentModel;
using Quasalia.Controls.SciChart.ChartModifiers;
using Quasalia.Controls.SciChart.Utility.Mouse;
using Quasalia.Controls.ValvoLor.Visuals;

namespace Quasalia.Controls.ValvoLor.Modifiers
{
    /// <summary>
    /// Defines a chart modifier which can receive delegated mouse handling events from the
    /// <see cref="IValvoLorSurface"/> for zooming, panning etc...
    /// </summary>
    public interface IChartModifier3D : IChartModifierBase, IReceiveMouseEvents, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the <see cref="IValvoLorSurface"/> this modifier is attached to
        /// </summary>
        IValvoLorSurface ParentSurface { get; set; }
    }
}
