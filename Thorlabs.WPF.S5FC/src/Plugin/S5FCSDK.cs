/*
 * Describes the device to the host as a list of named actions and runs those actions through
 * S5FCDataService. GetActions loads the definitions from an embedded XML resource, overwrites the
 * limits of the first SetCurrent and SetTemperature parameters with the S5FCSpecs ranges, and
 * returns the list as indented JSON. The numeric query and command overloads dispatch on the
 * action name and throw for any name they do not handle. Both string overloads always throw.
 */
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Thorlabs.PluginInterfaces;
using Thorlabs.WPF.S5FC.Common;
using Thorlabs.WPF.S5FC.DataServices;
using Thorlabs.WPF.SharedLibrary.DataServices;

namespace Thorlabs.WPF.S5FC.Plugin
{
    /// <summary>
    /// Maps the host's action names onto data service calls.
    /// </summary>
    public class S5FCSDK : DeviceSDK
    {
        S5FCDataService dataService;
        List<DeviceAction> actions;

        public S5FCSDK(UnityServiceLocator LocalServiceLocator)
        {
            // The DataService registered in the local locator is used through its S5FCDataService
            // type.
            dataService = LocalServiceLocator.GetInstance<DataService>() as S5FCDataService;
        }

        /// <summary>
        /// Rebuilds the list from the embedded XML on every call. EnumDefinition is read only for
        /// EnumType.
        /// </summary>
        private void InitializeActions()
        {
            // The manifest resource name is the default namespace and folder path joined with the
            // file name.
            var stream = GetType().Assembly.GetManifestResourceStream("Thorlabs.WPF.S5FC.Plugin.S5FCActions.xml");
            // If the resource is missing, the method returns early and actions keeps whatever it
            // held before.
            if (stream == null) return;
            var xdoc = XDocument.Load(stream);
            actions = new List<DeviceAction>();
            // Action elements are taken from every S5FCActions element anywhere in the document.
            foreach (XElement element in xdoc.Descendants("S5FCActions").Elements("Action"))
            {
                DeviceAction action = new DeviceAction();
                // A missing Name, ReturnType or Unit attribute makes .Value throw. Enum.Parse also
                // throws for a type name that BaseType does not define.
                action.Name = element.Attribute("Name").Value;
                action.ReturnType = (BaseType)Enum.Parse(typeof(BaseType), element.Attribute("ReturnType").Value);
                action.Unit = element.Attribute("Unit").Value;
                if (action.ReturnType == BaseType.EnumType)
                    action.EnumDefinition = element.Attribute("EnumDefinition").Value;
                // Parameters are read from Parameters/parameter children. An action with no child
                // elements keeps the default Parameters.
                if (element.HasElements)
                {
                    action.Parameters = new List<ActionParameter>();
                    foreach (XElement child in element.Elements("Parameters").Elements("parameter"))
                    {
                        ActionParameter param = new ActionParameter();
                        param.Name = child.Attribute("Name").Value;
                        param.ParamType = (BaseType)Enum.Parse(typeof(BaseType), child.Attribute("ParamType").Value);
                        // InvariantCulture makes "0.5" parse the same way under every system
                        // locale.
                        param.Max = Double.Parse(child.Attribute("Max").Value, CultureInfo.InvariantCulture);
                        param.Min = Double.Parse(child.Attribute("Min").Value, CultureInfo.InvariantCulture);
                        param.Unit = child.Attribute("Unit").Value;
                        if (param.ParamType == BaseType.EnumType)
                            param.EnumDefinition = child.Attribute("EnumDefinition").Value;
                        action.Parameters.Add(param);
                    }
                }
                actions.Add(action);
            }
        }

        public override string GetActions()
        {
            // The list is rebuilt on every call, so the limits below always come from the current
            // S5FCSpecs values.
            InitializeActions();
            // The limits the main view model set for the UI apply to the host too.
            var current = actions.Where((x) => x.Name == "SetCurrent").FirstOrDefault().Parameters[0];
            current.Min = S5FCSpecs.CurrentRange.Min;
            current.Max = S5FCSpecs.CurrentRange.Max;
            var temperature = actions.Where((x) => x.Name == "SetTemperature").FirstOrDefault().Parameters[0];
            temperature.Min = S5FCSpecs.TemperatureRange.Min;
            temperature.Max = S5FCSpecs.TemperatureRange.Max;

            return JsonConvert.SerializeObject(actions, Formatting.Indented);
        }

        public override void InvokeQueryAction(string actionName, out double value)
        {
            switch (actionName)
            {
                case "GetTargetTemp": value = dataService.GetTargetTemperature(); break;
                case "GetActualTemp": value = dataService.GetActualTemperature(); break;
                case "GetCurrent": value = dataService.GetCurrent(); break;
                case "GetPower": value = dataService.GetPower(); break;
                // Booleans are reported as 1 or 0.
                case "GetEnable": value = dataService.GetEnable() ? 1 : 0; break;
                default:
                    // Unknown names throw after value has been set to 0.
                    value = 0;
                    throw new Exception();
            }
        }

        public override void InvokeQueryAction(string actionName, out string value)
        {
            // String-valued queries are not handled, so this always throws.
            throw new Exception();
        }

        public override void InvokeNonQueryAction(string actionName, double paramValue)
        {
            switch (actionName)
            {
                // Each value is passed to the data service as given, with no check against the
                // published Min and Max.
                case "SetTemperature": dataService.SetTargetTemperature(paramValue); break;
                case "SetCurrent": dataService.SetCurrent(paramValue); break;
                // Only exactly 1 turns the output on.
                case "SetEnable": dataService.SetEnable(paramValue == 1); break;
                // An unknown action name throws, and nothing is sent to the device.
                default: throw new Exception();
            }
        }

        public override void InvokeNonQueryAction(string actionName, string multiParams)
        {
            // Multi-parameter commands are not handled, so this always throws.
            throw new Exception();
        }
    }
}
