using System;
using System.Xml.Linq;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class XElementHelper
    {
        /// <summary>
        /// Gets the attribute, if there is no attribute returns null.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        internal static string GetAttributeValue(this XElement element, string name)
        {
            var attribute = element.Attribute(name);
            // A missing attribute yields null, while a present empty attribute yields an empty
            // string, so callers can tell the two apart.
            return attribute == null ? null : attribute.Value;
        }

        /// <summary>
        /// Gets the attribute.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        /// <exception cref="System.InvalidOperationException">Failed to find {0} attribute.</exception>
        internal static string GetRequiredAttributeValue(this XElement element, string name)
        {
            var attribute = element.Attribute(name);
            if (attribute == null)
            {
                // The required form throws instead of returning null so a missing attribute is
                // reported with its name.
                throw new InvalidOperationException(string.Format("Failed to find {0} attribute.", name));
            }

            return attribute.Value;
        }

        /// <summary>
        /// Gets the element.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        internal static string GetRequiredElementValue(this XElement element, string name)
        {
            var child = element.Element(name);
            if (child == null)
            {
                // As with attributes, only the first child element with this name is read.
                throw new InvalidOperationException(string.Format("Failed to find {0} element.", name));
            }
            return child.Value;
        }

        /// <summary>
        /// Gets the element, if there is no element returns null.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="name">The name.</param>
        internal static string GetElementValue(this XElement element, string name)
        {
            var child = element.Element(name);
            return child == null ? null : child.Value;
        }
    }
}
