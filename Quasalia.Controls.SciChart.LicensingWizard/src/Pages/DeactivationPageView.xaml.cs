/*
 * Code-behind for the deactivation page view; InitializeComponent loads its XAML-defined layout,
 * and nothing else runs here.
 */
using System.Windows.Controls;

namespace Quasalia.Controls.SciChart.LicensingWizard.Pages
{
    /// <summary>
    /// Interaction logic for DeactivationPageView.xaml
    /// </summary>
    public partial class DeactivationPageView : UserControl
    {
        public DeactivationPageView()
        {
            this.InitializeComponent();
        }
    }
}
