/*
 * Converts a FunctionInfo to and from an XML license document. ToXml writes the customer, order
 * id, developer count, trial flag and expiry under one root element, adding the key code element
 * only when it is not null. FromXml reads the same elements back, and every one except the key
 * code is required.
 */
using System;
using System.Xml.Linq;
using Quasalia.Controls.SciChart.Wpf;
using System.Globalization;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class LineStream
    {
        public LineStream()
        {
        }

        internal string ToXml(FunctionInfo info)
        {
            // Writing the expiry with the invariant culture matches the invariant parse in
            // FromXml, so a document round-trips regardless of the machine's culture.
            var root = new XElement(PageScope.CopyBuilder(6827), new object[] {new XElement(PageScope.CopyBuilder(6858), info.Customer), new XElement(PageScope.CopyBuilder(6875), info.OrderId), new XElement(PageScope.CopyBuilder(6890), info.LicensedDevelopers), new XElement(PageScope.CopyBuilder(6915), info.IsTrialLicense), new XElement(PageScope.CopyBuilder(6944), info.ExpiresOn.ToString(CultureInfo.InvariantCulture))});
            if (info.KeyCode != null)
            {
                root.Add(new XElement(PageScope.CopyBuilder(6973), info.KeyCode));
            }

            return new XDocument(new object[] {root}).ToString(SaveOptions.None);
        }

        internal FunctionInfo FromXml(string xml)
        {
            var document = XDocument.Parse(xml);
            // A missing required element throws InvalidOperationException. Bad number, boolean or
            // date text throws from the matching Parse call. A missing key code simply yields
            // null.
            return new FunctionInfo() {Customer = document.Root.GetRequiredElementValue(PageScope.CopyBuilder(6858)), OrderId = document.Root.GetRequiredElementValue(PageScope.CopyBuilder(6875)), ExpiresOn = DateTime.Parse(document.Root.GetRequiredElementValue(PageScope.CopyBuilder(6944)), CultureInfo.InvariantCulture), LicensedDevelopers = int.Parse(document.Root.GetRequiredElementValue(PageScope.CopyBuilder(6890))), IsTrialLicense = bool.Parse(document.Root.GetRequiredElementValue(PageScope.CopyBuilder(6915))), KeyCode = document.Root.GetElementValue(PageScope.CopyBuilder(6973))};
        }
    }
}
