/*
 * Defines an assembly attribute that carries an expiry as DateTime ticks, and a license record
 * shaped for XML serialization. Dates are stored as invariant-culture strings, and the DateTime
 * views are marked XmlIgnore, so only the strings are serialized.
 */
using System;
using System.Xml.Serialization;
using System.Globalization;

namespace Quasalia.Licensing
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ExpiryDateAttribute : Attribute
    {
        private readonly long expiryTicks = new DateTime(2012, 6, 30).Ticks;

        public ExpiryDateAttribute(long ex)
        {
            expiryTicks = ex;
        }

        public long Ex
        {
            get { return expiryTicks; }
        }
    }

    /// <summary>
    /// This class is a POCO (Plain Old C# Object) used to managing the storage of data when a SciChart license is required
    /// </summary>
    public sealed class LicenseContract
    {
        private string keyCode;
        private string customer;
        private string orderId;
        private string[] licensedDevelopers;
        private string issuedOn;
        private string expiresOn;

        public LicenseContract()
        {
        }

        /// <summary>
        /// KeyCode is written as an XML attribute, while the other plain string properties are
        /// written as child elements by default.
        /// </summary>
        [XmlAttribute(AttributeName = "KeyCode")]
        public string KeyCode
        {
            get { return keyCode; }
            set { keyCode = value; }
        }

        public string Customer
        {
            get { return this.customer; }
            set { this.customer = value; }
        }

        public string OrderId
        {
            get { return this.orderId; }
            set { this.orderId = value; }
        }

        /// <summary>
        /// This is serialized as a LicensedDevelopers element with one LoginId child for each
        /// entry.
        /// </summary>
        [XmlArray(ElementName = "LicensedDevelopers")]
        [XmlArrayItem(ElementName = "LoginId")]
        public string[] LicensedDevelopers
        {
            get { return this.licensedDevelopers; }
            set { this.licensedDevelopers = value; }
        }

        public string IssuedOn
        {
            get { return this.issuedOn; }
            set { this.issuedOn = value; }
        }

        public string ExpiresOn
        {
            get { return this.expiresOn; }
            set { this.expiresOn = value; }
        }

        [XmlIgnore]
        public DateTime IssueDate
        {
            get
            {
                // A missing issue date reads as DateTime.MaxValue. Parsing uses the invariant
                // culture to match the setter and throws on text it cannot parse.
                return string.IsNullOrEmpty(this.IssuedOn) ? DateTime.MaxValue : DateTime.Parse(this.IssuedOn, CultureInfo.InvariantCulture);
            }
            set
            {
                // The invariant short-date pattern is MM/dd/yyyy, which the getter parses back,
                // and the time of day is dropped.
                this.IssuedOn = string.Format(CultureInfo.InvariantCulture, "{0:d}", value);
            }
        }

        [XmlIgnore]
        public DateTime ExpiryDate
        {
            get
            {
                if (string.IsNullOrEmpty(this.ExpiresOn))
                    return DateTime.MinValue;

                // Because the text is upper-cased first, never, Never and NEVER all mean no
                // expiry.
                if (this.ExpiresOn.ToUpper() == "NEVER")
                    return DateTime.MaxValue;

                return DateTime.Parse(this.ExpiresOn, CultureInfo.InvariantCulture);
            }
            set
            {
                // MaxValue is stored as the NEVER marker, so it reads back as MaxValue and not as
                // a parsed date.
                this.ExpiresOn = value != DateTime.MaxValue ? string.Format(CultureInfo.InvariantCulture, "{0:d}", value) : "NEVER";
            }
        }
    }
}
