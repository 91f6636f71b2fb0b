/*
 * Event-handler signature taking a sender object and PageProvider arguments.
 */
using Quasalia.Controls.SciChart.Visuals;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal delegate void EditorDesigner(object sender, PageProvider e);
}
