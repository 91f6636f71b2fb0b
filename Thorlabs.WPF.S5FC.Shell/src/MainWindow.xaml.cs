/*
 * Hosts a plugin's views: the constructor creates the plugin, places its top and main views into
 * two content controls, and disposes it when the application exits.
 */
using System.Windows;
using System.Windows.Controls;
using Thorlabs.WPF.S5FC.Plugin;

namespace Thorlabs.WPF.S5FC.Shell
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        S5FCPlugin plugin;
        public MainWindow()
        {
            InitializeComponent();

            plugin = new S5FCPlugin(true);

            var pluginUI = plugin.GetPluginUI();

            TopView.Content = pluginUI.GetTopView();
            MainView.Content = pluginUI.GetMainView();

            // Disposal is tied to application exit, not window close, so the plugin lives until
            // shutdown.
            Application.Current.Exit += Current_Exit;
        }

        private void Current_Exit(object sender, ExitEventArgs e)
        {
            plugin.Dispose();
        }
    }
}
