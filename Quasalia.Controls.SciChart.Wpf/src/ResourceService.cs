/*
 * Applies the license to a SciChartSurface. It copies JoinControl into LicenseDaysRemaining, then
 * removes the first Button in the surface's root Grid. For a trial or an invalid license it adds a
 * new button; its template is loaded from XAML text and its content is an image. Clicking that
 * button starts a process on the ConnectionFactory.CopyBuilder value.
 */
using Quasalia.Licensing.Core;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Imaging;
using Quasalia.Controls.SciChart.Wpf;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal sealed class ResourceService : ToolboxQueue, AssemblyConverter
    {
        public ResourceService()
        {
        }

        public void CopyBuilder(object target)
        {
            var surface = target as Quasalia.Controls.SciChart.Visuals.SciChartSurface;
            if (surface == null)
            {
                return;
            }

            surface.LicenseDaysRemaining = this.JoinControl;
            // Without a Grid root the call stops here, after only the days have been set.
            Grid rootGrid = surface.RootGrid as Grid;
            if (rootGrid == null)
            {
                return;
            }

            var children = rootGrid.Children.Cast<UIElement>();
            // Removes the first Button child whatever added it. This keeps repeated calls from
            // stacking buttons, since at most one new button is added per call.
            UIElement existingButton = children.FirstOrDefault(child => child is Button);
            if (existingButton != null)
            {
                rootGrid.Children.Remove(existingButton);
            }

            // A license that is valid and not a trial ends with no button in the grid.
            if (this.JoinControl == Quasalia.Licensing.Core.LicenseType.Trial || !this.BuildMenuItem)
            {
                var templateXaml = new StringBuilder();
                templateXaml.Append(PageScope.CopyBuilder(8473));
                templateXaml.Append(PageScope.CopyBuilder(8639));
                templateXaml.Append(PageScope.CopyBuilder(8750));
                templateXaml.Append(PageScope.CopyBuilder(8795));
                templateXaml.Append(PageScope.CopyBuilder(8838));
                var button = new Button();
                // The fragments are encoded as ASCII, so any character outside ASCII in them would
                // become '?' before XamlReader parses the text. If the parsed root is not a
                // ControlTemplate, the cast yields null.
                using (Stream stream = new MemoryStream(Encoding.ASCII.GetBytes(templateXaml.ToString())))
                {
                    var template = XamlReader.Load(stream) as ControlTemplate;
                    button.Template = template;
                }

                // The same ConnectionFactory.CopyBuilder value supplies both the image source and
                // the target that the click handler starts.
                var image = new BitmapImage(ConnectionFactory.CopyBuilder);

                button.Cursor = Cursors.Hand;
                button.Click += (sender, e) =>
                {
                    Process.Start(ConnectionFactory.CopyBuilder);
                };
                button.Content = new Image() {Source = image, Stretch = Stretch.None};
                button.Width = 256;
                button.Height = 30;
                // Row 3 and column 2 assume the grid has at least four rows and three columns. WPF
                // places indexes beyond the last row or column in the last one.
                Grid.SetRow(button, 3);
                Grid.SetColumn(button, 2);
                button.VerticalAlignment = VerticalAlignment.Bottom;
                button.HorizontalAlignment = HorizontalAlignment.Right;
                button.Margin = new Thickness(5);
                rootGrid.Children.Add(button);
            }
        }
    }
}
