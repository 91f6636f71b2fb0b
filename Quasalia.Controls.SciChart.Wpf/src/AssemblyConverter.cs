/*
 * A single method that accepts any object value.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface AssemblyConverter
    {
        void CopyBuilder(object value);
    }
}
