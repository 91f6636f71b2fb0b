// Stand-in for the plug-in host's contract (Thorlabs.PluginInterfaces): the types the plug-ins
// derive from or hand to the host, with the members they call or override.
using System;
using System.Collections.Generic;
using System.Windows;

namespace Thorlabs.PluginInterfaces
{
    /// <summary>What the host loads first: it lists the devices and creates the plug-in.</summary>
    public abstract class PluginEntry
    {
        public abstract int GetAvailableDevices(out string devices);

        public abstract DevicePlugin CreatePlugin();
    }

    public abstract class DevicePlugin : IDisposable
    {
        public abstract PluginControler GetControler();

        public abstract IPluginUI GetPluginUI();

        public abstract DeviceSDK GetDeviceSDK();

        public abstract void Dispose();
    }

    public interface IPluginUI
    {
        FrameworkElement GetTopView();

        FrameworkElement GetMainView();
    }

    /// <summary>The host's control of the device connection, language and sequences.</summary>
    public abstract class PluginControler
    {
        public abstract void Connect(string id);

        public abstract void Disconnect();

        public abstract bool IsConnected();

        public abstract void SetLocalization(string lanId);

        public abstract void OnSequenceStarted();

        public abstract void OnSequenceStoped();
    }

    /// <summary>The device's actions for the host's scripts; GetActions describes them as JSON.</summary>
    public abstract class DeviceSDK
    {
        public abstract string GetActions();

        public abstract void InvokeQueryAction(string actionName, out double value);

        public abstract void InvokeQueryAction(string actionName, out string value);

        public abstract void InvokeNonQueryAction(string actionName, double paramValue);

        public abstract void InvokeNonQueryAction(string actionName, string multiParams);
    }

    public enum BaseType
    {
        Void,
        Bool,
        Double,
        EnumType
    }

    public class DeviceAction
    {
        public string Name { get; set; }

        public BaseType ReturnType { get; set; }

        public string Unit { get; set; }

        public string EnumDefinition { get; set; }

        public List<ActionParameter> Parameters { get; set; }
    }

    public class ActionParameter
    {
        public string Name { get; set; }

        public BaseType ParamType { get; set; }

        public double Max { get; set; }

        public double Min { get; set; }

        public string Unit { get; set; }

        public string EnumDefinition { get; set; }
    }
}
