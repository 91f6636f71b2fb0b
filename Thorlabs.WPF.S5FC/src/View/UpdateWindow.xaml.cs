using System.Windows;
using System.Windows.Controls;


namespace Thorlabs.WPF.S5FC.View
{
    /// <summary>
    /// Interaction logic for UpdateWindow.xaml
    /// </summary>
    public partial class UpdateWindow : Window
    {
        /// <summary>
        /// This window only loads its XAML.
        /// </summary>
        public UpdateWindow()
        {
            InitializeComponent();

        }
    }
}
