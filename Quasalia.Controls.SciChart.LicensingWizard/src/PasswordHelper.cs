using System;
using System.Security.Cryptography;
using System.Text;

namespace Quasalia.Controls.SciChart.LicensingWizard
{
    /// <summary>
    /// Protects the saved proxy password for the current Windows user (DPAPI), as Base64 text.
    /// An empty or missing value stays empty.
    /// </summary>
    public static class PasswordHelper
    {
        public static string Encrypt(string password)
        {
            if (string.IsNullOrEmpty(password))
                return string.Empty;
            var data = ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        public static string Decrypt(string encrypted)
        {
            if (string.IsNullOrEmpty(encrypted))
                return string.Empty;
            var data = ProtectedData.Unprotect(Convert.FromBase64String(encrypted), null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(data);
        }
    }
}
