/*
 * Thin static wrappers that forward dependency property and attached property registration
 * straight to WPF's DependencyProperty.Register and RegisterAttached, passing name, type, owner
 * and metadata through unchanged.
 */
using System;
using System.Windows;

// ReSharper disable once CheckNamespace
namespace Quasalia.Controls.ValvoLor.Common.Extensions
{
    internal static class DependencyPropertyEx
    {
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
