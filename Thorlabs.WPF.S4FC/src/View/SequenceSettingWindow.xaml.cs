/*
 * A window whose code-behind only loads its XAML layout and closes the window when the Close click
 * handler runs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shell;
using Thorlabs.WPF.S4FC.ViewModel;

namespace Thorlabs.WPF.S4FC.View
{
    /// <summary>
    /// Interaction logic for SequenceSettingWindow.xaml
    /// </summary>
    public partial class SequenceSettingWindow : Window
    {
        public SequenceSettingWindow()
        {
            InitializeComponent();
        }


        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
