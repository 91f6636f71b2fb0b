/*
 * Fills the home page's LicenseInfo once, copying the activation client's licence state into a new
 * LicenseInfoViewModel when the behaviour is constructed.
 */
using System;
using Quasalia.Controls.SciChart.LicensingWizard.Services;
using Quasalia.Framework.Core.Behaviours;
using Quasalia.Framework.Core.Disposables;

namespace Quasalia.Controls.SciChart.LicensingWizard.Pages
{
    public class HomePageFetchLicenseDetailsBehaviour : Behaviour<HomePageViewModel>
    {
        /// <summary>
        /// The values are a snapshot, and nothing here updates LicenseInfo afterwards. For example,
        /// IsLicenseValid true and IsTrial true give IsActivated false.
        /// </summary>
        public HomePageFetchLicenseDetailsBehaviour(HomePageViewModel target, IActivationClientService activationClient) : base(target)
        {
            // Activated means a valid licence that is not a trial.
            Target.LicenseInfo = new LicenseInfoViewModel()
            {
                IsTrial = activationClient.IsTrial,
                IsActivated = activationClient.IsLicenseValid && !activationClient.IsTrial,
                IsLicenseValid = activationClient.IsLicenseValid,
                SupportExpires = activationClient.ExpiresOn,
                LicenseType = activationClient.Type,
                LicensedTo = activationClient.LicensedTo,
                ProductCode = activationClient.ProductCode,
                OrderId = activationClient.OrderId,
                Quantity = activationClient.Quantity,
                VersionInfo = activationClient.VersionInfo
            };
        }
    }
}
