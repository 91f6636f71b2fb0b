/*
 * Loads the plug-in assembly by name and creates its first concrete PluginEntry type by
 * reflection, then stacks the plug-in's top view, an SDK toolbar and the main view in one
 * DockPanel. Connecting is deferred to the window's Loaded event, and cleanup to the application's
 * Exit event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using Thorlabs.PluginInterfaces;

namespace S4FCHostExample
{
    /// <summary>
    /// Finds the plug-in entry in the plug-in assembly, lists the devices, creates the plug-in,
    /// shows its views and the SDK's actions, connects to the first device, and on exit disconnects
    /// and disposes the plug-in.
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
            // RemoveEmptyEntries drops blank names, so an empty list gives null here, which the
            // Loaded handler reports instead of connecting.
            string firstDevice = devices.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();

            DevicePlugin plugin = entry.CreatePlugin();
            IPluginUI ui = plugin.GetPluginUI();
            var panel = new DockPanel();
            var top = ui.GetTopView();
            // DockPanel places children in the order they are added, and LastChildFill is at its
            // default of true, so the main view, added last, fills whatever the top view and the
            // bottom-docked SDK bar leave.
            DockPanel.SetDock(top, Dock.Top);
            panel.Children.Add(top);
            panel.Children.Add(SdkBar(window, plugin.GetDeviceSDK()));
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
            // Disconnect is called only while the controller reports a connection; Dispose runs in
            // every case, whether or not the plug-in ever connected.
            app.Exit += (s, e) =>
            {
                if (plugin.GetControler().IsConnected())
                    plugin.GetControler().Disconnect();
                plugin.Dispose();
            };
            app.Run(window);
        }

        /// <summary>
        /// The device SDK as a host uses it: the action list (read when opened, with the device's
        /// limits) and one action run by name, a query showing its result in the value box.
        /// </summary>
        static StackPanel SdkBar(Window window, DeviceSDK sdk)
        {
            var actions = new ComboBox { Width = 180, DisplayMemberPath = "Name" };
            var value = new TextBox { Width = 80 };
            var run = new Button { Content = "Run action" };
            // ItemsSource is set only after deserialising succeeds, so a failed fetch or parse,
            // which Try reports, keeps the previous list.
            actions.DropDownOpened += (s, e) => Try(window, () => actions.ItemsSource = JsonConvert.DeserializeObject<List<DeviceAction>>(sdk.GetActions()));
            // Only the first parameter's range is shown; for example, Min 0, Max 5 and Unit V give
            // "0 to 5 V". With no selection or no parameters the result is null, which clears the
            // tooltip.
            actions.SelectionChanged += (s, e) => value.ToolTip = (actions.SelectedItem as DeviceAction)?.Parameters?.Select(p => p.Min + " to " + p.Max + " " + p.Unit).FirstOrDefault();
            run.Click += (s, e) => Try(window, () =>
            {
                var action = (DeviceAction)actions.SelectedItem;
                double result;
                // Void actions send the value box's number; all other actions are queries whose
                // result replaces the box text. No selection or unparsable text throws here and
                // ends in Try's message box.
                if (action.ReturnType == BaseType.Void)
                    sdk.InvokeNonQueryAction(action.Name, double.Parse(value.Text));
                else
                {
                    sdk.InvokeQueryAction(action.Name, out result);
                    value.Text = result.ToString();
                }
            });
            var bar = new StackPanel { Orientation = Orientation.Horizontal };
            DockPanel.SetDock(bar, Dock.Bottom);
            bar.Children.Add(actions);
            bar.Children.Add(value);
            bar.Children.Add(run);
            return bar;
        }

        /// <summary>
        /// Turns any exception from a UI callback into a message box, so it does not leave the
        /// event handler.
        /// </summary>
        static void Try(Window window, Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                MessageBox.Show(window, "Action failed: " + ex.Message);
            }
        }
    }
}
