/*
 * Static wrappers that pass their arguments unchanged to WPF's DependencyProperty.Register and
 * RegisterAttached and return the resulting property identifier.
 */
using System;
using System.Windows;

namespace Quasalia.Controls.ValvoLor.Wpf
{
    internal static class DependencyPropertyFactory
    {
        /// <summary>
        /// The attached form can be set on any DependencyObject, not only on instances of
        /// ownerType.
        /// </summary>
        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata metadata)
        {
            return DependencyProperty.RegisterAttached(name, propertyType, ownerType, metadata);
        }

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata metadata)
        {
            return DependencyProperty.Register(name, propertyType, ownerType, metadata);
        }
    }
}
