using System.Windows;

namespace Thorlabs.WPF.S5FC.Shell
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
    }
}
