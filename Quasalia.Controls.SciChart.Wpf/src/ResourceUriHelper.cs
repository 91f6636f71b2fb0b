using System;
using System.IO.Packaging;
using System.Reflection;
using System.Windows;

namespace Quasalia.Controls.SciChart.Wpf
{
    /// <summary>
    /// Contains helper methods for getting Uris.
    /// </summary>
    internal static class ResourceUriHelper
    {
        /// <summary>
        /// Gets a relative path to a resource located in this assembly.
        /// </summary>
        /// <param name="relativePath">Relative path to a resource.</param>
        /// <returns>A relative path to a resource located in this assembly.</returns>
        internal static Uri GetResourceUri(string relativePath)
        {
            // The URI is built from a format string that holds the assembly name and the relative
            // path. Passing RelativeOrAbsolute accepts either kind of result.
            return new Uri(string.Format(PageScope.CopyBuilder(598622), WindowScope.GetAssemblyName(typeof(ResourceUriHelper).Assembly), relativePath), UriKind.RelativeOrAbsolute);
        }

        /// <summary>
        /// Gets a relative path to a resource located in the given assembly.
        /// </summary>
        /// <param name="assembly">An assembly.</param>
        /// <param name="relativePath">Relative path to a resource.</param>
        /// <returns>A relative path to a resource located in the given assembly.</returns>
        internal static Uri GetResourceUri(Assembly assembly, string relativePath)
        {
            return new Uri(string.Format(PageScope.CopyBuilder(598622), WindowScope.GetAssemblyName(assembly), relativePath), UriKind.RelativeOrAbsolute);
        }

        /// <summary>
        /// Gets a URI built from the name of the chart assembly.
        /// </summary>
        internal static Uri PrimaryResourceUri
        {
            get
            {
                // A new Uri is built on every read, and nothing is cached.
                return new Uri(string.Format(PageScope.CopyBuilder(598703), WindowScope.GetAssemblyName(typeof(Quasalia.Controls.SciChart.Visuals.SciChartSurface).Assembly)));
            }
        }

        /// <summary>
        /// Gets a second URI built from the name of the chart assembly.
        /// </summary>
        internal static Uri SecondaryResourceUri
        {
            get
            {
                return new Uri(string.Format(PageScope.CopyBuilder(598812), WindowScope.GetAssemblyName(typeof(Quasalia.Controls.SciChart.Visuals.SciChartSurface).Assembly)));
            }
        }

        /// <summary>
        /// Gets a fixed resource string.
        /// </summary>
        internal static string ResourceString
        {
            get
            {
                return PageScope.CopyBuilder(598921);
            }
        }
    }
}
