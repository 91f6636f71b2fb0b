/*
 * Holds the wizard's per-user network settings through ApplicationSettingsBase. Each property
 * reads and writes a value under its own name in the base's store and falls back to its
 * DefaultSettingValue until a value is saved. Changes persist only when Save is called on the
 * instance.
 */
using System.Configuration;
using System.Diagnostics;

namespace Quasalia.Controls.SciChart.LicensingWizard.Properties
{
    /// <summary>
    /// The user's network settings, saved per user by the Network Settings page. The password is
    /// kept encrypted (PasswordHelper).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// There is one shared instance, wrapped by Synchronized so that access from several
        /// threads is serialized.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("True")]
        public bool UseDefaultCredentials
        {
            // The cast needs a bool in the store. The settings system converts the "True" default
            // text to a bool.
            get { return (bool)this["UseDefaultCredentials"]; }
            set { this["UseDefaultCredentials"] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("True")]
        public bool UseDefaultProxy
        {
            get { return (bool)this["UseDefaultProxy"]; }
            set { this["UseDefaultProxy"] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string ProxyAddress
        {
            // The default is empty, so an unset address reads as an empty string, not null.
            get { return (string)this["ProxyAddress"]; }
            set { this["ProxyAddress"] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string Username
        {
            get { return (string)this["Username"]; }
            set { this["Username"] = value; }
        }

        [UserScopedSetting, DebuggerNonUserCode, DefaultSettingValue("")]
        public string Password
        {
            // The text is kept exactly as assigned; encrypting and decrypting it is left to the
            // callers.
            get { return (string)this["Password"]; }
            set { this["Password"] = value; }
        }
    }
}
