/*
 * Contract exposing a settable ContextStack, three read-only ints, int lookups by index or range,
 * SelectionConverter and ActivatorQueue getters, and a parameterless method.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface StoreSet
    {
        ContextStack CopyBuilder { get; set; }
        int JoinControl { get; }
        int BuildMenuItem { get; }
        int ShowOptions { get; }

        SelectionConverter ResolveGroup();
        int TestSelection(int index);
        int PublishStub(int index, int count);
        ActivatorQueue ResolveImage();

        void OpenComponent();
    }
}
