using System.Windows.Controls;

namespace Quasalia.Controls.SciChart.LicensingWizard.Pages
{
    /// <summary>
    /// Interaction logic for ProxyPageView.xaml
    /// </summary>
    public partial class ProxyPageView : UserControl
    {
        /// <summary>
        /// This view holds no logic beyond loading its XAML.
        /// </summary>
        public ProxyPageView()
        {
            InitializeComponent();
        }
    }
}
