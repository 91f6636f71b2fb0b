/*
 * Supplies proxy address, bypass rules and credentials to web requests. Each of its five settings
 * comes from a constructor override when one was given, and otherwise from the stored application
 * settings. The settings are read on every access, so an instance built with no arguments reflects
 * the stored settings at the moment of the request rather than at construction.
 */
using System;
using System.Net;
using Quasalia.Controls.SciChart.LicensingWizard.Properties;

namespace Quasalia.Controls.SciChart.LicensingWizard.Services
{
    public class CredentialledProxy : IWebProxy
    {
        /// <summary>
        /// A null override means the matching stored setting is used instead.
        /// </summary>
        private readonly bool? _overrideUseDefaultProxy;
        private readonly string _overrideProxyAddress;
        private readonly bool? _overrideUseDefaultCredentials;
        private readonly string _overrideUsername;
        private readonly string _overridePassword;

        public bool UseDefaultProxy
        {
            get { return _overrideUseDefaultProxy ?? Settings.Default.UseDefaultProxy; }
        }

        public string ProxyAddress
        {
            get { return _overrideProxyAddress ?? Settings.Default.ProxyAddress; }
        }

        public bool UseDefaultCredentials
        {
            get { return _overrideUseDefaultCredentials ?? Settings.Default.UseDefaultCredentials; }
        }

        public string Username
        {
            get { return _overrideUsername ?? Settings.Default.Username; }
        }

        public string Password
        {
            // The stored password is decrypted on each read, and only when no override was given.
            get { return _overridePassword ?? PasswordHelper.Decrypt(Settings.Default.Password); }
        }

        public CredentialledProxy()
        {
        }

        public CredentialledProxy(bool? overrideUseDefaultProxy, string overrideProxyAddress, bool? overrideUseDefaultCredentials, string overrideUsername, string overridePassword)
        {
            _overrideUseDefaultProxy = overrideUseDefaultProxy;
            _overrideProxyAddress = overrideProxyAddress;
            _overrideUseDefaultCredentials = overrideUseDefaultCredentials;
            _overrideUsername = overrideUsername;
            _overridePassword = overridePassword;
        }

        /// <summary>
        /// With the system proxy, the address depends on the destination. Otherwise the same
        /// configured address is parsed and returned for every destination.
        /// </summary>
        public Uri GetProxy(Uri destination)
        {
            if (UseDefaultProxy)
            {
                return WebRequest.GetSystemWebProxy().GetProxy(destination);
            }
            else
            {
                return new Uri(ProxyAddress);
            }
        }

        /// <summary>
        /// When a fixed proxy is configured, no host bypasses it.
        /// </summary>
        public bool IsBypassed(Uri host)
        {
            return UseDefaultProxy && WebRequest.GetSystemWebProxy().IsBypassed(host);
        }

        public ICredentials Credentials
        {
            get
            {
                // Default credentials are those of the current user. Otherwise a new credential is
                // built from Username and Password on each read.
                if (UseDefaultCredentials)
                {
                    return CredentialCache.DefaultCredentials;
                }
                else
                {
                    return new NetworkCredential(Username, Password);
                }
            }
            // Assigned values are ignored. Credentials are always derived from the override and
            // setting values above.
            set { }
        }
    }
}
