/*
 * Exposes the device to the host as named actions that are passed by string. GetActions loads
 * action definitions from an embedded XML resource and sets the Max of SetCurrent's and SetPower's
 * first parameter from a calibration report. It returns the list as indented JSON. The query and
 * non-query methods dispatch on the action name to S4FCDataService. One set point serves both
 * current and power, so the target current and target power actions first switch the device's
 * adjust mode. They track that mode in the static S4FCSpecs.AdjustCurrentNotMW flag and send the
 * mode command only when the flag disagrees. Unknown names, and both string-based overloads,
 * throw.
 */
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Thorlabs.PluginInterfaces;
using Thorlabs.WPF.S4FC.Common;
using Thorlabs.WPF.S4FC.DataServices;
using Thorlabs.WPF.S4FC.Model;
using Thorlabs.WPF.SharedLibrary.Common;
using Thorlabs.WPF.SharedLibrary.DataServices;

namespace Thorlabs.WPF.S4FC.Plugin
{
    public class S4FCSDK : DeviceSDK
    {
        S4FCDataService dataService;
        IMessenger messenger;
        List<DeviceAction> actions;

        public S4FCSDK(UnityServiceLocator LocalServiceLocator)
        {
            // The data service registered in the local locator is cast to S4FCDataService for its
            // device-specific getters and setters.
            var dService = LocalServiceLocator.GetInstance<DataService>() as S4FCDataService;
            dataService = dService;
            messenger = LocalServiceLocator.GetInstance<IMessenger>();
        }

        private void InitializeActions()
        {
            // If the resource is missing, the method returns and actions keeps its previous value.
            var stream = GetType().Assembly.GetManifestResourceStream("Thorlabs.WPF.S4FC.Plugin.S4FCActions.xml");
            if (stream == null) return;
            var xdoc = XDocument.Load(stream);
            // The list is rebuilt on every call, so limits set by an earlier GetActions are
            // discarded.
            actions = new List<DeviceAction>();
            // 查询节点下所有节点
            foreach (XElement element in xdoc.Descendants("S4FCActions").Elements("Action"))
            {
                DeviceAction action = new DeviceAction();
                action.Name = element.Attribute("Name").Value;
                // ReturnType must name a BaseType member exactly, or Enum.Parse throws.
                action.ReturnType = (Thorlabs.PluginInterfaces.BaseType)Enum.Parse(typeof(Thorlabs.PluginInterfaces.BaseType), element.Attribute("ReturnType").Value);
                action.Unit = element.Attribute("Unit").Value;
                // EnumDefinition is read only for enum-typed actions.
                if (action.ReturnType == Thorlabs.PluginInterfaces.BaseType.EnumType)
                    action.EnumDefinition = element.Attribute("EnumDefinition").Value;
                // Parameters stays null for an Action element with no child elements.
                if (element.HasElements)
                {
                    action.Parameters = new List<ActionParameter>();
                    foreach (XElement child in element.Elements("Parameters").Elements("parameter"))
                    {
                        ActionParameter param = new ActionParameter();
                        param.Name = child.Attribute("Name").Value;
                        param.ParamType = (BaseType)Enum.Parse(typeof(Thorlabs.PluginInterfaces.BaseType), child.Attribute("ParamType").Value);
                        // Parsed with the invariant culture, so the decimal separator does not
                        // follow the machine's locale.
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
            InitializeActions();
            // Fetches the calibration specs report with id 38 to get the device's current and
            // output-power limits.
            var specs = dataService.GetReport<System_Calibration_Specs_Data>((byte)38);

            // Overwrites the first parameter's Max with the device's reported limit.
            actions.Where((x) => x.Name == "SetCurrent").FirstOrDefault().Parameters[0].Max = specs.Max_Current;
            actions.Where((x) => x.Name == "SetPower").FirstOrDefault().Parameters[0].Max = specs.Max_Output_mW;

            return JsonConvert.SerializeObject(actions, Formatting.Indented);
        }

        public override void InvokeQueryAction(string actionName, out double value)
        {
            try
            {
                switch (actionName)
                {
                    case "GetTargetCurrent":
                        {
                            // Target current and target power read the same set point, so the mode
                            // is switched to current first and the cached flag is updated to
                            // match.
                            if (!S4FCSpecs.AdjustCurrentNotMW)
                            {
                                dataService.SetAdjustCurrentNotmW(true);
                                S4FCSpecs.AdjustCurrentNotMW = true;
                            }
                            value = dataService.GetLDOutputSetPoint();
                        }
                        break;
                    case "GetTargetPower":
                        {
                            // The mirror of GetTargetCurrent: it switches to power mode before
                            // reading the shared set point.
                            if (S4FCSpecs.AdjustCurrentNotMW)
                            {
                                dataService.SetAdjustCurrentNotmW(false);
                                S4FCSpecs.AdjustCurrentNotMW = false;
                            }
                            value = dataService.GetLDOutputSetPoint();
                        }
                        break;
                    case "GetActualCurrent":
                        {
                            value = dataService.GetActualCurrent();
                        }
                        break;
                    case "GetActualPower":
                        {
                            value = dataService.GetActualPower();
                        }
                        break;
                    case "GetTargetTemp":
                        {
                            value = dataService.GetTempSetPoint();
                        }
                        break;
                    case "GetLaserTemp":
                        {
                            value = dataService.GetLaserTemp();
                        }
                        break;
                    case "GetLaserTempStable":
                        {
                            // Booleans are returned as 1 for true and 0 for false.
                            value = dataService.GetLaserTempStable() ? 1 : 0;
                        }
                        break;
                    case "GetEnable":
                        {
                            value = dataService.GetEnable() ? 1 : 0;
                        }
                        break;
                    case "GetLock":
                        {
                            value = dataService.GetLock() ? 1 : 0;
                        }
                        break;
                    default:
                        {
                            // value is assigned before the throw because it is an out parameter.
                            value = 0;
                            throw new Exception();
                        }
                }
            }
            catch (DeviceException e)
            {
                value = 0;
                throw e;
            }
        }

        public override void InvokeQueryAction(string actionName, out string value)
        {
            throw new Exception();
        }

        public override void InvokeNonQueryAction(string actionName, double paramValue)
        {
            switch (actionName)
            {
                // Like GetTargetCurrent, it forces current mode before writing the shared set
                // point.
                case "SetCurrent":
                    {
                        if (!S4FCSpecs.AdjustCurrentNotMW)
                        {
                            dataService.SetAdjustCurrentNotmW(true);
                            S4FCSpecs.AdjustCurrentNotMW = true; 
                        }
                        dataService.SetLDOutputSetPoint(paramValue);
                    }
                    break;
                case "SetPower":
                    {
                        // Forces power mode before writing, so the same paramValue is taken as
                        // power.
                        if (S4FCSpecs.AdjustCurrentNotMW)
                        {
                            dataService.SetAdjustCurrentNotmW(false);
                            S4FCSpecs.AdjustCurrentNotMW = false;
                        }
                        dataService.SetLDOutputSetPoint(paramValue);
                    }
                    break;
                case "SetTemperature": dataService.SetTempSetPoint(paramValue); break;
                // Only exactly 1 enables; 0, 0.5 or 2 all pass false.
                case "SetEnable": dataService.SetEnable(paramValue == 1); break;
                case "SetLock": dataService.SetLock(paramValue == 1); break;
                default: throw new Exception();
            }
        }

        public override void InvokeNonQueryAction(string actionName, string multiParams)
        {
            throw new Exception();
        }
    }
}
