/*
 * A chart annotation whose content comes from its XAML markup, which the constructor loads through
 * InitializeComponent.
 */
using Quasalia.Controls.SciChart.Visuals.Annotations;

namespace Quasalia.Controls.SciChart.Example.Examples.IWantTo.SeeFeaturedApplication.SciTrader
{
    public partial class BuyMarkerAnnotation : CustomAnnotation
    {
        public BuyMarkerAnnotation()
        {
            InitializeComponent();
        }
    }
}
