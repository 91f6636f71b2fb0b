using System;
using System.Windows;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    /// <summary>
    /// Thin wrappers over the WPF registration calls, which throw if a name is registered twice for
    /// the same owner type.
    /// </summary>
    internal static class DependencyPropertyRegistration
    {
        /// <summary>
        /// Registers an attached dependency property.
        /// </summary>
        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata metadata)
        {
            return DependencyProperty.RegisterAttached(name, propertyType, ownerType, metadata);
        }

        /// <summary>
        /// Declares a property on a specific type that is backed by a DependencyProperty.
        /// </summary>
        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata metadata)
        {
            return DependencyProperty.Register(name, propertyType, ownerType, metadata);
        }
    }
}
