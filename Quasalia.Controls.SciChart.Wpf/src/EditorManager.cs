/*
 * Overlays license messages on a render surface. ShowLicenseMessage acts only when the target is a
 * RenderSurfaceBase and the license is a trial or is flagged invalid. It then builds a Viewbox
 * holding a vertical StackPanel of red text lines chosen by license type, and adds the Viewbox to
 * the surface's Grid. CreateMessageText gives every line the same centred style.
 */
using Quasalia.Controls.SciChart.Wpf;
using Quasalia.Licensing.Core;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal sealed class EditorManager
    {
        public EditorManager()
        {
        }

        internal static void ShowLicenseMessage(object target, bool isLicenseValid, int daysRemaining, Quasalia.Licensing.Core.LicenseType licenseType)
        {
            Quasalia.Controls.SciChart.Rendering.Common.RenderSurfaceBase surface = target as Quasalia.Controls.SciChart.Rendering.Common.RenderSurfaceBase;
            if (surface == null)
            {
                return;
            }

            // A license that is valid and not a trial gets no overlay.
            if (licenseType == Quasalia.Licensing.Core.LicenseType.Trial || !isLicenseValid)
            {
                var viewbox = new Viewbox();
                viewbox.Margin = new Thickness(20, 15, 20, 15);
                viewbox.MaxWidth = 420;
                var panel = new StackPanel() {Orientation = System.Windows.Controls.Orientation.Vertical};

                TextBlock text;
                // trial license remaining days
                if (licenseType == Quasalia.Licensing.Core.LicenseType.Trial && daysRemaining < 7)
                {
                    viewbox.Margin = new Thickness(0);
                    text = CreateMessageText(string.Format(PageScope.CopyBuilder(7750), daysRemaining, daysRemaining == 1 ? "" : PageScope.CopyBuilder(7837)));
                    text.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                    text.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    text.Margin = new Thickness(20);
                    // Alpha 175 makes this countdown line partly transparent, whereas the other
                    // messages use an opaque brush.
                    text.Foreground = new SolidColorBrush(Color.FromArgb(175, 255, 125, 125));
                    panel.Children.Add(text);
                }
                else
                {
                    viewbox.Margin = new Thickness(0);
                    // Types not listed here, such as FullStandard flagged invalid, still add a
                    // Viewbox with an empty panel.
                    switch (licenseType)
                    {
                        case Quasalia.Licensing.Core.LicenseType.SubscriptionExpired:
                            panel.Children.Add(CreateMessageText(PageScope.CopyBuilder(8056)));
                            panel.Children.Add(CreateMessageText(PageScope.CopyBuilder(8145)));
                            panel.Children.Add(CreateMessageText(PageScope.CopyBuilder(7937)));
                            break;
                        case Quasalia.Licensing.Core.LicenseType.TrialExpired:
                        {
                            panel.Children.Add(CreateMessageText(PageScope.CopyBuilder(8270)));
                            panel.Children.Add(CreateMessageText(PageScope.CopyBuilder(8355)));
                            break;
                        }

                        case Quasalia.Licensing.Core.LicenseType.InvalidLicense:
                            panel.Children.Add(CreateMessageText(PageScope.CopyBuilder(7840)));
                            panel.Children.Add(CreateMessageText(PageScope.CopyBuilder(7937)));
                            break;
                    }
                }

                viewbox.Child = panel;
                // Each call adds another Viewbox to the Grid. Nothing here removes one added
                // earlier.
                surface.Grid.Children.Add(viewbox);
            }
        }

        private static TextBlock CreateMessageText(string message)
        {
            // Every message line uses a fixed font family at size 16, centred both as a block and
            // within its text.
            return new TextBlock() {Text = message, TextAlignment = System.Windows.TextAlignment.Center, HorizontalAlignment = System.Windows.HorizontalAlignment.Center, FontFamily = new System.Windows.Media.FontFamily(PageScope.CopyBuilder(8458)), FontSize = 16, Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 125, 125))};
        }
    }
}
