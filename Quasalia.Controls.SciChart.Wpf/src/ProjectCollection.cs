/*
 * Extension methods for reading an XElement's attributes and child elements by name. The plain
 * variants return null when the item is missing. The required variants throw
 * InvalidOperationException, with the name formatted into a fixed message.
 */
using System;
using System.Xml.Linq;
using Quasalia.Controls.SciChart.Wpf;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal static class ProjectCollection
    {
        internal static string GetAttributeValue(this XElement element, string name)
        {
            var attribute = element.Attribute(name);
            if (attribute == null)
            {
                return null;
            }

            return attribute.Value;
        }

        internal static string GetRequiredAttributeValue(this XElement element, string name)
        {
            var attribute = element.Attribute(name);
            if (attribute == null)
            {
                throw new InvalidOperationException(string.Format(PageScope.CopyBuilder(7516), name));
            }

            return attribute.Value;
        }

        internal static string GetRequiredElementValue(this XElement element, string name)
        {
            // Element returns the first child with this exact name. Its Value joins the text of
            // all its descendants, so nested markup is flattened.
            var child = element.Element(name);
            if (child == null)
            {
                throw new InvalidOperationException(string.Format(PageScope.CopyBuilder(7567), name));
            }

            return child.Value;
        }

        internal static string GetElementValue(this XElement element, string name)
        {
            var child = element.Element(name);
            if (child == null)
            {
                return null;
            }

            return child.Value;
        }
    }
}
