/*
 * Declares what the wizard needs from licensing. It offers read-only details of the installed
 * licence and operations that either call the activation server asynchronously or work offline
 * with request strings and licence text.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Quasalia.Licensing.Core;

namespace Quasalia.Controls.SciChart.LicensingWizard.Services
{
    /// <summary>
    /// The installed licence and the calls to the activation server.
    /// </summary>
    public interface IActivationClientService
    {
        bool IsLicenseValid { get; }
        DateTime ExpiresOn { get; }
        Decoder.LicenseType Type { get; }
        bool IsTrial { get; }
        int LicenseDaysRemaining { get; }
        string LicensedTo { get; }
        string ProductCode { get; }
        int Quantity { get; }
        string OrderId { get; }
        string VersionInfo { get; }

        /// <summary>
        /// Each of these server calls takes a username and password. HelloAsync takes neither, only
        /// an optional proxy that defaults to null.
        /// </summary>
        Task<LookupUserResponse> LookupUser(string username, string password);
        Task<ActivationResponse> ActivateAsync(string serialKey, string username, string password);
        Task<ActivationResponse> DeactivateAsync(string username, string password);
        Task<HelloResponse> HelloAsync(IWebProxy overrideProxy = null);
        /// <summary>
        /// These three methods are synchronous and return a string or a response directly rather
        /// than a Task.
        /// </summary>
        string GetRequestString(string serialKey, string username, string password);
        string DeactivateManually(string username, string password);
        ActivationResponse ApplyLicense(string licenceString);
    }
}
