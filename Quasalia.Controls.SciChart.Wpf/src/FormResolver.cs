/*
 * Exposes an array of T and a parameterless method.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface FormResolver<T>
    {
        T[] CopyBuilder { get; }
        void JoinControl();
    }
}
