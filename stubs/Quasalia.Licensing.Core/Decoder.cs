// Stand-in for the licence store and key check: it finds no installed licence, accepts no licence
// text and saves nothing, so every licence check of the wizard stays in force.
using System;

namespace Quasalia.Licensing.Core
{
    public interface ILicenceFactory
    {
    }

    public class Decoder
    {
        public enum LicenseType
        {
            NotFound,
            InvalidLicense,
            Expired,
            SupportExpired,
            Trial,
            Professional,
            Pro2DLicense
        }

        public Decoder() : this((ILicenceFactory)null)
        {
        }

        public Decoder(ILicenceFactory factory)
        {
            Type = LicenseType.NotFound;
        }

        public Decoder(string licence) : this(licence, null)
        {
        }

        public Decoder(string licence, ILicenceFactory factory)
        {
            Type = LicenseType.InvalidLicense;
        }

        public bool IsLicenseValid
        {
            get { return false; }
        }

        public DateTime ExpiresOn
        {
            get { return DateTime.MinValue; }
        }

        public LicenseType Type { get; private set; }

        public bool IsTrial
        {
            get { return false; }
        }

        public int LicenseDaysRemaining
        {
            get { return 0; }
        }

        public bool AllowDebugging
        {
            get { return false; }
        }

        public string LocalMachineId
        {
            get { return Environment.MachineName; }
        }

        public string GetLicensedTo()
        {
            return null;
        }

        public string GetProductCode()
        {
            return null;
        }

        public int GetLicensedDevelopers()
        {
            return 0;
        }

        public string GetOrderId()
        {
            return null;
        }

        public string GetSerialKey()
        {
            return null;
        }

        /// <summary>
        /// Saves nothing, so the activation is reported as not saved.
        /// </summary>
        public bool Activate()
        {
            return false;
        }

        public void Deactivate()
        {
        }
    }
}
