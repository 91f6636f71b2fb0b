/*
 * Lets generic code work on values of T through an instance rather than operators. It offers three
 * T properties, two- and three-argument operations, a test, conversion to double, an overload
 * mixing T with a double, and operations taking T by reference.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    internal interface ComponentEventArgs<T>
    {
        T CopyBuilder { get; }
        T JoinControl { get; }
        T BuildMenuItem { get; }
        T ShowOptions(T left, T right);
        T ResolveGroup(T left, T right);
        T TestSelection(T first, T second, T third);
        bool PublishStub(T value);
        T ResolveImage(T left, T right);
        T OpenComponent(T value);
        double AttachXmlFile(T value);
        T AllocateToolbox(T left, T right);
        T AllocateToolbox(T value, double factor);
        T InsertDeployment(T left, T right);
        T ExitReference(ref T value);
        T CopyPane(ref T value);
    }
}
