/*
 * Code-behind for the activation page view; it only loads the XAML-defined layout, with behaviour
 * coming from its data context.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Quasalia.Controls.SciChart.LicensingWizard.Pages
{
    /// <summary>
    /// Interaction logic for ActivationPageView.xaml
    /// </summary>
    public partial class ActivationPageView : UserControl
    {
        public ActivationPageView()
        {
            InitializeComponent();
        }
    }
}
