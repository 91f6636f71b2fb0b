/*
 * Generic list contract extending IList<T> with two parameterless methods returning T, two methods
 * taking sequences (one of them also an index), an index-and-count method and a T[] property.
 */
using System.Collections.Generic;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface RegistryStream<T> : IList<T>, ICollection<T>, System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
    {
        T CopyBuilder();
        T JoinControl();

        void BuildMenuItem(System.Collections.Generic.IEnumerable<T> items);
        void ShowOptions(int index, System.Collections.Generic.IEnumerable<T> items);

        void ResolveGroup(int index, int count);
        T[] TestSelection { get; }
    }
}
