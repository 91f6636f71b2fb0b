/*
 * Builds a license state from a key and exposes it through read-only properties. Each constructor
 * first sets up keyReader, then calls ValidateLicense, and then derives expiryDate and
 * daysRemaining from the FunctionInfo it returns. This happens once, at construction.
 * ValidateLicense checks the cases in a fixed order: design mode, a rejected key state, a trial
 * key, and finally a full key whose values are read through the Get* helpers. A failed check
 * yields FunctionInfo.firstFont. Each Get* helper reads one value from the same keyReader.bld
 * lookup and returns an empty or minimum value when that value is absent or unreadable.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.ComponentModel;
using Quasalia.Controls.SciChart.Wpf;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal class AddinFactory
    {
        /// <summary>
        /// Whole days from today's UTC date to expiryDate, with any fraction cut off. It stays zero
        /// when the string constructor fails before setting it.
        /// </summary>
        private readonly int daysRemaining;
        private readonly FunctionInfo licenseInfo;
        private readonly DriveProvider keyReader;
        private readonly DateTime expiryDate;
        /// <summary>
        /// Set from keyReader.NavigateAddin only in the string constructor. The parameterless
        /// constructor leaves it at zero.
        /// </summary>
        private int trialDays;
        /// <summary>
        /// Uses SymbolOptions.currentId as the key. Unlike the string constructor, this one has no
        /// catch, so an exception from ValidateLicense, such as a rethrown FileNotFoundException,
        /// reaches the caller.
        /// </summary>
        internal AddinFactory()
        {
            this.keyReader = new DriveProvider(SymbolOptions.currentId, PageScope.CopyBuilder(7053));
            this.keyReader.ReduceToolbox = PageScope.CopyBuilder(7215);
            // ValidateLicense reads from keyReader, so it must run after keyReader and its
            // ReduceToolbox value are set.
            this.licenseInfo = this.ValidateLicense();
            this.expiryDate = this.licenseInfo.ExpiresOn;
            // The cast truncates toward zero. For example, an expiry 9.5 days after today gives 9,
            // and an expiry already passed gives a negative count.
            this.daysRemaining = (int)this.expiryDate.Subtract(DateTime.UtcNow.Date).TotalDays;
        }

        /// <summary>
        /// Accepts either an XML license document or a raw key. Any exception leaves licenseInfo at
        /// FunctionInfo.firstFont, expiryDate at DateTime.MinValue, and both day counts at zero.
        /// </summary>
        internal AddinFactory(string licenseKey)
        {
            try
            {
                // Takes the XML path when the upper-cased key contains a fixed marker text. The
                // upper-casing is culture-invariant, so the test does not vary with the machine's
                // culture.
                if (licenseKey.ToUpper(CultureInfo.InvariantCulture).Contains(PageScope.CopyBuilder(7481)))
                {
                    // FromXml throws when a required element is missing or cannot be parsed, and
                    // that lands in the catch below.
                    var info = new LineStream().FromXml(licenseKey);
                    this.keyReader = new DriveProvider(info.KeyCode, PageScope.CopyBuilder(7053));
                    this.keyReader.ReduceToolbox = SymbolOptions.currentId;
                    this.trialDays = this.keyReader.NavigateAddin;
                    // Passing the parsed info makes ValidateLicense compare the developer count,
                    // expiry and customer read from the key against the XML. Any mismatch yields
                    // firstFont.
                    this.licenseInfo = this.ValidateLicense(info);
                    this.expiryDate = this.licenseInfo.ExpiresOn;
                    this.daysRemaining = (int)this.expiryDate.Subtract(DateTime.UtcNow.Date).TotalDays;
                }
                else
                {
                    // Raw-key path: no expected values are passed, so no cross-check takes place.
                    this.keyReader = new DriveProvider(licenseKey, PageScope.CopyBuilder(7053));
                    this.keyReader.ReduceToolbox = SymbolOptions.currentId;
                    this.trialDays = this.keyReader.NavigateAddin;
                    this.licenseInfo = this.ValidateLicense();
                    this.expiryDate = this.licenseInfo.ExpiresOn;
                    this.daysRemaining = (int)this.expiryDate.Subtract(DateTime.UtcNow.Date).TotalDays;
                }
            }
            catch (Exception)
            {
                this.licenseInfo = FunctionInfo.firstFont;
            }
        }

        public int TrialDays
        {
            get { return trialDays; }
        }

        public DateTime ExpiryDate
        {
            get { return expiryDate; }
        }

        public FunctionInfo LicenseInfo
        {
            get { return this.licenseInfo; }
        }

        public bool IsTrialLicense
        {
            get { return this.licenseInfo.IsTrialLicense; }
        }

        public int DaysRemaining
        {
            get { return daysRemaining; }
        }

        public Quasalia.Licensing.Core.LicenseType LicenseType
        {
            get { return this.licenseInfo.LicenseType; }
        }

        /// <summary>
        /// True only for Trial, FullStandard and FullPremium. TrialExpired, SubscriptionExpired,
        /// InvalidLicense and any other type count as invalid.
        /// </summary>
        public bool IsLicenseValid
        {
            get { return this.licenseInfo.LicenseType == Quasalia.Licensing.Core.LicenseType.Trial || this.licenseInfo.LicenseType == Quasalia.Licensing.Core.LicenseType.FullStandard || this.licenseInfo.LicenseType == Quasalia.Licensing.Core.LicenseType.FullPremium; }
        }

        /// <summary>
        /// Returns the first result that applies, in this order: a designer trial, a rejection
        /// based on the key state, a trial key, and then a full key. When expected is given, a full
        /// key's values must match it exactly.
        /// </summary>
        private FunctionInfo ValidateLicense(FunctionInfo expected = null)
        {
            try
            {
                // WPF designers set the default of this property's metadata to true, so this reads
                // whether the code is running inside a designer rather than in an application.
                var isInDesignMode = (bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue;
                if (isInDesignMode)
                {
                    // Inside a designer, returns a ten-day trial without reading the key at all.
                    return new FunctionInfo() {IsTrialLicense = true, LicenseType = Quasalia.Licensing.Core.LicenseType.Trial, ExpiresOn = DateTime.UtcNow.AddDays(10)};
                }

                var keyState = this.keyReader.OpenComponent;
                // A nonzero key state that has neither the parentQuery flag nor the sessionToken
                // flag is rejected, unless it equals categoryCount. A state of zero passes this
                // check.
                if ((keyState & QueueSerializer.parentQuery) == 0 && (keyState & QueueSerializer.sessionToken) == 0 && keyState != 0)
                {
                    if (this.keyReader.OpenComponent != QueueSerializer.categoryCount && !isInDesignMode)
                    {
                        return FunctionInfo.firstFont;
                    }
                }

                var isTrial = this.keyReader.SelectTreeNode();
                if (isTrial)
                {
                    var expiresOn = this.keyReader.DetachOptions;
                    // The trial type depends on the current time. For example, with expiresOn set
                    // five days ahead the result is Trial, and once UtcNow passes expiresOn it is
                    // TrialExpired.
                    var licenseType = DateTime.UtcNow < expiresOn ? Quasalia.Licensing.Core.LicenseType.Trial : Quasalia.Licensing.Core.LicenseType.TrialExpired;
                    // DateTime.MaxValue means the key carries no fixed end. In that case
                    // RegisterAction decides whether the trial has expired, and the expiry becomes
                    // today plus NavigateAddin days, for example today + 30.
                    if (expiresOn == DateTime.MaxValue)
                    {
                        licenseType = this.keyReader.RegisterAction() ? Quasalia.Licensing.Core.LicenseType.TrialExpired : Quasalia.Licensing.Core.LicenseType.Trial;
                        expiresOn = DateTime.UtcNow.Date.AddDays(this.keyReader.NavigateAddin);
                    }

                    return new FunctionInfo() {IsTrialLicense = true, LicenseType = licenseType, ExpiresOn = expiresOn};
                }

                var validTo = this.GetSubscriptionValidTo();
                var developers = this.GetLicensedDevelopers();
                var customer = this.GetCustomer();
                // Only the XML constructor supplies expected. A value differing in any of the
                // three fields rejects the key, even when the key itself is readable.
                if (expected != null)
                {
                    if (expected.LicensedDevelopers != developers || expected.ExpiresOn != validTo || expected.Customer != customer)
                    {
                        return FunctionInfo.firstFont;
                    }
                }

                // The license type comes from IsSubscriptionValid. The expiry reported is the
                // subscription end date, which is DateTime.MinValue when that date is missing.
                return new FunctionInfo() {LicenseType = this.IsSubscriptionValid() ? this.GetFullLicenseType() : Quasalia.Licensing.Core.LicenseType.SubscriptionExpired, ExpiresOn = validTo, LicensedDevelopers = developers, Customer = customer};
            }
            catch (FileNotFoundException)
            {
                throw;
            }
            catch (Exception)
            {
                return FunctionInfo.firstFont;
            }
        }

        /// <summary>
        /// Any nonzero ReduceToolbox value means FullPremium, and zero means FullStandard.
        /// </summary>
        private Quasalia.Licensing.Core.LicenseType GetFullLicenseType()
        {
            if (this.keyReader.ReduceToolbox != 0)
            {
                return Quasalia.Licensing.Core.LicenseType.FullPremium;
            }

            return Quasalia.Licensing.Core.LicenseType.FullStandard;
        }

        /// <summary>
        /// Returns the same ReduceToolbox value that GetFullLicenseType tests, so a nonzero
        /// developer count and FullPremium always go together.
        /// </summary>
        public int GetLicensedDevelopers()
        {
            return this.keyReader.ReduceToolbox;
        }

        /// <summary>
        /// Yields null when the stored value is not a string, and an empty string when the key is
        /// missing or the lookup throws.
        /// </summary>
        public string GetOrderId()
        {
            try
            {
                var values = this.keyReader.bld(PageScope.CopyBuilder(6988));
                if (values.ContainsKey(PageScope.CopyBuilder(6875)))
                {
                    var orderId = values[PageScope.CopyBuilder(6875)] as string;
                    return orderId;
                }
            }
            catch
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// Parses the value with a fixed exact format under the invariant culture. A missing value,
        /// a non-string value or unparsable text gives DateTime.MinValue.
        /// </summary>
        public DateTime GetSubscriptionValidTo()
        {
            try
            {
                var values = this.keyReader.bld(PageScope.CopyBuilder(6988));
                if (values.ContainsKey(PageScope.CopyBuilder(6991)))
                {
                    var text = values[PageScope.CopyBuilder(6991)] as string;
                    var validTo = DateTime.ParseExact(text, PageScope.CopyBuilder(7030), CultureInfo.InvariantCulture);
                    return validTo;
                }
            }
            catch
            {
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Yields null for a non-string value, and an empty string when the value is missing or the
        /// lookup throws.
        /// </summary>
        public string GetCustomer()
        {
            try
            {
                var values = this.keyReader.bld(PageScope.CopyBuilder(6988));
                if (values.ContainsKey(PageScope.CopyBuilder(6858)))
                {
                    var customer = values[PageScope.CopyBuilder(6858)] as string;
                    return customer;
                }
            }
            catch
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// Trial keys always count as valid here. For other keys, validity is judged against the
        /// build date, not today's date: a library built on or before the valid-to date stays
        /// licensed after that date has passed.
        /// </summary>
        public bool IsSubscriptionValid()
        {
            if (this.keyReader.SelectTreeNode())
            {
                return true;
            }

            // subscription not expired
            var buildDate = GetBuildDate();
            return buildDate <= this.GetSubscriptionValidTo();
        }

        private static DateTime GetBuildDate()
        {
            return ConfigInvoker.BuildDate;
        }
    }
}
