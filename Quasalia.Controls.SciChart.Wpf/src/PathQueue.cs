/*
 * Creates a license provider by calling the type's public parameterless constructor through
 * Activator and casting the result to AssemblyConverter. A type without such a constructor, or one
 * that does not implement the interface, throws.
 */
using System;
using Quasalia.Controls.SciChart.Wpf;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class PathQueue : ContextEventArgs
    {
        public PathQueue()
        {
        }

        public AssemblyConverter CopyBuilder(System.Type providerType)
        {
            return (AssemblyConverter)Activator.CreateInstance(providerType);
        }
    }
}
