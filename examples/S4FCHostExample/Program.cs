using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Thorlabs.PluginInterfaces;

namespace S4FCHostExample
{
    /// <summary>
    /// Finds the plug-in entry in the plug-in assembly, lists the devices, creates the plug-in,
    /// shows its views, connects to the first device and disposes the plug-in on exit.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var app = new Application();
            var window = new Window { Title = "S4FC host example", Width = 1000, Height = 700 };

            var entryType = Assembly.Load("Thorlabs.WPF.S4FC").GetTypes()
                .First(t => typeof(PluginEntry).IsAssignableFrom(t) && !t.IsAbstract);
            var entry = (PluginEntry)Activator.CreateInstance(entryType);
            string devices;
            entry.GetAvailableDevices(out devices);
            string firstDevice = devices.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();

            DevicePlugin plugin = entry.CreatePlugin();
            IPluginUI ui = plugin.GetPluginUI();
            var panel = new DockPanel();
            var top = ui.GetTopView();
            DockPanel.SetDock(top, Dock.Top);
            panel.Children.Add(top);
            panel.Children.Add(ui.GetMainView());
            window.Content = panel;

            window.Loaded += (s, e) =>
            {
                if (firstDevice == null)
                {
                    MessageBox.Show(window, "No S4FC found.");
                    return;
                }
                try
                {
                    plugin.GetControler().Connect(firstDevice);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(window, "Connect failed: " + ex.Message);
                }
            };
            app.Exit += (s, e) => plugin.Dispose();
            app.Run(window);
        }
    }
}
