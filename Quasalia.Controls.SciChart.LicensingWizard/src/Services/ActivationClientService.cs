/*
 * Client for the remote activation server and manager of the local licence. It wraps a licence
 * Decoder, exposing its state through read-only properties, and replaces that Decoder whenever a
 * licence is applied or removed, so the properties change after those calls. Remote calls go
 * through Get and Post, which run a RestSharp request on a thread-pool task, turn transport
 * failures and non-200 replies into exceptions and deserialize the body with Json.NET.
 * ActivateAsync applies the returned licence locally only after server success, and
 * DeactivateAsync removes it locally only after server success; the manual methods build request
 * JSON without contacting the server.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net;
using Quasalia.Controls.SciChart.Visuals;
using Quasalia.Framework.Core;
using Quasalia.Framework.Core.Async;
using Quasalia.Framework.Core.Bootstrap;
using Quasalia.Licensing.Core;
using Microsoft.Practices.Unity;
using RestSharp;
using System;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Quasalia.Controls.SciChart.LicensingWizard.Services
{
    [ExportType(typeof (IActivationClientService), CreateAs.MultipleInstance)]
    public class ActivationClientService : IActivationClientService
    {
        /// <summary>
        /// Read once from the initial Decoder in the constructor and sent with every activation
        /// request, including after the licence is replaced.
        /// </summary>
        private readonly string _machineId;
        private readonly ILicenceFactory _licenseFactory;
        /// <summary>
        /// Replaced by ApplyLicense and RemoveLicense, so it always reflects the licence most
        /// recently applied or removed.
        /// </summary>
        private Decoder _license;
        private readonly IActivationClientConfiguration _config;

        public bool IsLicenseValid
        {
            get { return _license.IsLicenseValid; }
        }


        public DateTime ExpiresOn
        {
            get
            {
                return _license.ExpiresOn;
            }
        }

        public Decoder.LicenseType Type
        {
            get
            {
                return _license.Type;
            }
        }

        public bool IsTrial
        {
            get
            {
                return _license.IsTrial;
            }
        }

        public int LicenseDaysRemaining
        {
            get
            {
                return _license.LicenseDaysRemaining;
            }
        }

        public string LicensedTo
        {
            get { return _license.GetLicensedTo(); }
        }

        public string ProductCode
        {
            get { return _license.GetProductCode(); }
        }

        public int Quantity
        {
            get { return _license.GetLicensedDevelopers(); }
        }

        public string OrderId
        {
            get { return _license.GetOrderId(); }
        }

        public string VersionInfo
        {
            get
            {
                AssemblyName assembly = new AssemblyName(typeof (SciChartSurface).Assembly.FullName);
                Version version = assembly.Version;
                return $"SciChart v{version}";
            }
        }

        [InjectionConstructor]
        public ActivationClientService(IActivationClientConfiguration config) : this(config, null)
        {
        }

        /// <summary>
        /// A null factory makes every Decoder use its parameterless constructors; a supplied
        /// factory is passed to every Decoder this object creates.
        /// </summary>
        public ActivationClientService(IActivationClientConfiguration config, ILicenceFactory licenseFactory)
        {
            Validate.NotNull(config, "config");
            Validate.NotNull(config.Address, "config.Address");

            _licenseFactory = licenseFactory;
            _config = config;

            if (_licenseFactory != null)
            {
                _license = new Decoder(_licenseFactory);
            }
            else
            {
                _license = new Decoder();
            }
            _machineId = _license.LocalMachineId;
        }

        #region Public Facing Api Methods

        public Task<LookupUserResponse> LookupUser(string username, string password)
        {
            var request = new LookupUserRequest(username, password);
            return Post<LookupUserRequest, LookupUserResponse>(request, "LookupUser");
        }

        public Task<ActivationResponse> ActivateAsync(string serialKey, string username, string password)
        {
            var request = new ActivationRequest(serialKey, username, password, _machineId);
            return Post<ActivationRequest, ActivationResponse>(request, "Activate")
                .Then(activation => !activation.Success ? activation : ApplyLicense(activation.DesignTimeLicense));
        }

        public Task<ActivationResponse> DeactivateAsync(string username, string password)
        {
            var serialKey = _license.GetSerialKey();
            // Without a serial key the call completes at once with a failed response and no
            // request is sent.
            if (string.IsNullOrEmpty(serialKey))
            {
                return TaskEx.FromResult(
                    new ActivationResponse(new ActivationException(
                        "Your current license has no serial key so cannot be deactivated", null, ActivationFailureReason.InvalidSerialKey)));
            }

            var request = new ActivationRequest(serialKey, username, password, _machineId);

            return Post<ActivationRequest, ActivationResponse>(request, "Deactivate")
                .Then(activation =>
                {
                    // Remove the local license only if the server returned true for the remote deactivation
                    if (activation.Success)
                    {
                        RemoveLicense();
                    }
                });
        }

        public Task<HelloResponse> HelloAsync(IWebProxy overrideProxy=null)
        {
            return Get<HelloResponse>("Hello", overrideProxy);
        }

        /// <summary>
        /// Serializes the same request ActivateAsync would send, without sending it or changing the
        /// local licence.
        /// </summary>
        public string GetRequestString(string serialKey, string username, string password)
        {
            var request = new ActivationRequest(serialKey, username, password, _machineId);
            return SimpleJson.SerializeObject(request);
        }

        /// <summary>
        /// Removes the local licence without contacting the server and returns the deactivation
        /// request as JSON. The serial key is read before RemoveLicense replaces the Decoder; with
        /// no serial key the licence is still removed and an empty string is returned.
        /// </summary>
        public string DeactivateManually(string username, string password)
        {
            var serialKey = _license.GetSerialKey();
            if (!string.IsNullOrEmpty(serialKey))
            {
                var request = new ActivationRequest(serialKey, username, password, _machineId);
                request.Activate = false;

                RemoveLicense();

                return SimpleJson.SerializeObject(request);
            }
            RemoveLicense();
            return "";
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Computed before the new licence is parsed so it describes the licence currently
        /// installed: a valid non-trial licence gives true.
        /// </summary>
        public ActivationResponse ApplyLicense(string licenceString)
        {
            bool wasActivated = IsLicenseValid && !IsTrial;

            Decoder newLicense = null;
            if (_licenseFactory != null)
            {
                newLicense = new Decoder(licenceString, _licenseFactory);
            }
            else
            {
                newLicense = new Decoder(licenceString);
            }
                
            // A licence that is valid but does not allow debugging is refused.
            if (newLicense.IsLicenseValid && !newLicense.AllowDebugging)
            {
                return new ActivationResponse()
                {
                    Success = false,
                    ActivationErrorMessage = "You cannot activate using a runtime license.  Only licenses containing a valid serial key can be activated."
                };
            }

            // An invalid licence is refused unless its type is Pro2DLicense, which goes on to the
            // later checks. The message quotes the order id of the currently installed licence,
            // not the new one.
            if (!newLicense.IsLicenseValid && newLicense.Type != Decoder.LicenseType.Pro2DLicense)
            {
                AssemblyName assembly = new AssemblyName(typeof(SciChartSurface).Assembly.FullName);
                Version version = assembly.Version;
                return new ActivationResponse()
                {
                    Success = false,
                    ActivationErrorMessage =
                        string.Format("You cannot Activate v{0} of SciChart on this machine, as your support for OrderId {1} is Invalid.", version, _license.GetOrderId())
                };
            }

            // A trial can replace a trial or an invalid licence, but not an activated one: with a
            // valid non-trial licence installed, wasActivated is true and the trial is refused.
            if (newLicense.IsTrial)
            {
                if (wasActivated)
                {
                    return new ActivationResponse()
                    {
                        Success = false,
                        ActivationErrorMessage =
                            "The License Key you are trying to apply is a Trial License, but you are already activated on this machine. Please de-activate first"
                    };
                }
            }

            // The new licence is stored before Activate, so it stays current even when saving it
            // fails.
            _license = newLicense;
            if (!_license.Activate())
            {
                return new ActivationResponse()
                    {
                        Success = false,
                        ActivationErrorMessage =
                            "We were unable to save the activated license to your PC, possibly due to permissions issues.\r\n" +
                            "Please contact tech support with your Order ID and a screenshot of this message, and we will do our best to assist you."
                    };
            }

            return new ActivationResponse() {Success = true};
        }

        /// <summary>
        /// Deactivates the current licence, then creates a fresh Decoder the same way the
        /// constructor does, so the properties read the machine's state afterward.
        /// </summary>
        private void RemoveLicense()
        {
            _license.Deactivate();
            if (_licenseFactory != null)
            {
                _license = new Decoder(_licenseFactory);
            }
            else
            {
                _license = new Decoder();
            }
        }

        /// <summary>
        /// Builds a new client on each call against the configured address under api/activation/.
        /// The 30000 ms timeout gives 30 seconds. The caller's proxy wins; otherwise the system
        /// default proxy is used.
        /// </summary>
        private Task<TResponse> Get<TResponse>(string action, IWebProxy proxy = null) where TResponse : new()
        {
            return Task<TResponse>.Factory.StartNew(() =>
                {
                    var client = new RestClient(_config.Address);
                    var request = new RestRequest("api/activation/" + action, Method.GET);
                    client.Timeout = 30000;
                    client.Proxy = proxy ?? GetProxyService();

                    var response = client.Execute<TResponse>(request);

                    // A status code of 0 means no HTTP response came back at all, so it gets its
                    // own message; any other non-200 reply throws with the body as the message
                    // when there is one.
                    if (response.StatusCode == 0)
                    {
                        throw new Exception(
                            "We were unable to reach the Activation Server at scichart.example. Please try again later");
                    }
                    else if (response.StatusCode != HttpStatusCode.OK)
                    {
                        var errorMessage = response.Content;
                        throw new Exception(string.IsNullOrEmpty(errorMessage) ? "An unknown error occurred sending the request" : errorMessage);
                    }

                    // The raw body is deserialized with Json.NET rather than through RestSharp's
                    // typed result.
                    return JsonConvert.DeserializeObject<TResponse>(response.Content);
                });
        }

        /// <summary>
        /// Same flow as Get, but sends the request object as a JSON body and always uses the
        /// default proxy.
        /// </summary>
        private Task<TResponse> Post<TRequest, TResponse>(TRequest request, string action) where TResponse : new()
        {
            return Task<TResponse>.Factory.StartNew(() =>
                {
                    var client = new RestClient(_config.Address);
                    var req = new RestRequest("api/activation/" + action, Method.POST);

                    req.RequestFormat = DataFormat.Json;
                    req.AddBody(request);
                    
                    client.Timeout = 30000;
                    client.Proxy = GetProxyService();

                    var response = client.Execute<TResponse>(req);

                    if (response.StatusCode == 0)
                    {
                        throw new Exception("We were unable to reach the Activation Server at scichart.example. Please try again later");
                    }
                    else if (response.StatusCode != HttpStatusCode.OK)
                    {
                        var errorMessage = response.Content;
                        throw new Exception(string.IsNullOrEmpty(errorMessage) ? "An unknown error occurred sending the request" : errorMessage);
                    }

                    return JsonConvert.DeserializeObject<TResponse>(response.Content);
                });
        }

        private IWebProxy GetProxyService()
        {
            // WebRequest.DefaultWebProxy is the process-wide proxy, taken from the system settings
            // unless something in the process has replaced it.
            return WebRequest.DefaultWebProxy;
        }

        #endregion
    }
}
