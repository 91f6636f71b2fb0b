using System.Linq;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using Quasalia.Controls.SciChart.Extensions;
using Quasalia.Controls.SciChart.Helpers;
using Quasalia.Controls.SciChart.Numerics;
using Quasalia.Controls.SciChart.Numerics.CoordinateCalculators;
using Quasalia.Controls.SciChart.Numerics.TickCoordinateProviders;
using Quasalia.Controls.SciChart.Rendering.Common;
using Quasalia.Controls.SciChart.Utility.Mouse;

namespace Quasalia.Controls.SciChart.Wpf
{
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCode()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
internal class DockingPaneAttribute {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DockingPaneAttribute() {

            
        }
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Quasalia.Controls.SciChart.Wpf.DockingPaneAttribute", typeof(DockingPaneAttribute).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
    }

    internal static class PartitionHelper
    {
        internal static IPen2D ViewReference(this IRenderContext2D renderContext, Style style, string theme)
        {
            ReferenceQueue.ViewReference(style.TargetType == typeof(System.Windows.Shapes.Line), "Style.TargetType should be typeof(Line)");
            var line = new System.Windows.Shapes.Line { Style = style };
            ThemeManager.SetTheme(line, theme);

            var dash = line.StrokeDashArray.ToArray();
            var color = default(Color);
            if (line.Stroke is SolidColorBrush)
            {
                color = ((SolidColorBrush)line.Stroke).Color;
            }
            var width = (float)line.StrokeThickness;

            return renderContext.CreatePen(color, false, width, line.Opacity, dash, line.StrokeEndLineCap);
        }

        internal static IPen2D SelectClient(this IRenderContext2D renderContext, Style style, string theme, out double x2, out double y2)
        {
            ReferenceQueue.ViewReference(style.TargetType == typeof(System.Windows.Shapes.Line), "Style.TargetType should be typeof(Line)");
            var line = new System.Windows.Shapes.Line { Style = style };
            ThemeManager.SetTheme(line, theme);

            var color = default(Color);
            if (line.Stroke is SolidColorBrush)
            {
                color = ((SolidColorBrush)line.Stroke).Color;
            }
            var width = (float)line.StrokeThickness;

            x2 = line.X2;
            y2 = line.Y2;

            return renderContext.CreatePen(color, false, width, 1, null, System.Windows.Media.PenLineCap.Round);
        }
    }
}
