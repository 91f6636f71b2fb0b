/*
 * Carries the licence details shown on the home page, each stored through SetDynamicValue under a
 * key equal to its name. HomePageFetchLicenseDetailsBehaviour fills every property at once from
 * the activation client, and nothing in this class derives or checks values.
 */
using Quasalia.Framework.Core.Observability;
using static Quasalia.Licensing.Core.Decoder;
using System;

namespace Quasalia.Controls.SciChart.LicensingWizard.Pages
{
    public class LicenseInfoViewModel : ViewModelBase
    {
        public bool IsTrial
        {
            get { return this.GetDynamicValue<bool>("IsTrial"); }
            set { this.SetDynamicValue<bool>("IsTrial", value); }
        }
        /// <summary>
        /// Set by the caller, not computed here; HomePageFetchLicenseDetailsBehaviour makes it true
        /// only for a valid licence that is not a trial.
        /// </summary>
        public bool IsActivated
        {
            get { return this.GetDynamicValue<bool>("IsActivated"); }
            set { this.SetDynamicValue<bool>("IsActivated", value); }
        }
        public bool IsLicenseValid
        {
            get { return this.GetDynamicValue<bool>("IsLicenseValid"); }
            set { this.SetDynamicValue<bool>("IsLicenseValid", value); }
        }
        /// <summary>
        /// LicenseType comes from the statically imported Decoder class. LicenseTypeColorConverter
        /// maps its values to brushes and throws on any value it has no case for.
        /// </summary>
        public LicenseType LicenseType
        {
            get { return this.GetDynamicValue<LicenseType>("LicenseType"); }
            set { this.SetDynamicValue<LicenseType>("LicenseType", value); }
        }

        /// <summary>
        /// A DateTime, the type LongDateStringConverter unboxes, filled from the client's
        /// ExpiresOn.
        /// </summary>
        public DateTime SupportExpires
        {
            get { return this.GetDynamicValue<DateTime>("SupportExpires"); }
            set { this.SetDynamicValue<DateTime>("SupportExpires", value); }
        }

        public string LicensedTo
        {
            get { return this.GetDynamicValue<string>("LicensedTo"); }
            set { this.SetDynamicValue<string>("LicensedTo", value); }
        }
        public string ProductCode
        {
            get { return this.GetDynamicValue<string>("ProductCode"); }
            set { this.SetDynamicValue<string>("ProductCode", value); }
        }
        public string OrderId
        {
            get { return this.GetDynamicValue<string>("OrderId"); }
            set { this.SetDynamicValue<string>("OrderId", value); }
        }
        public int Quantity
        {
            get { return this.GetDynamicValue<int>("Quantity"); }
            set { this.SetDynamicValue<int>("Quantity", value); }
        }
        public string VersionInfo
        {
            get { return this.GetDynamicValue<string>("VersionInfo"); }
            set { this.SetDynamicValue<string>("VersionInfo", value); }
        }
    }
}
