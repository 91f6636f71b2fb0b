/*
 * A plain enum with five sequential values.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal enum ControlSettings
    {
        firstFont,
        currentValues,
        currentId,
        containerInstance,
        lineList
    }
}
