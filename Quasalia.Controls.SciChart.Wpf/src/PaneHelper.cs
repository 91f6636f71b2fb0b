/*
 * Converts a line annotation's label value from a category index to the data value at that index
 * when the annotation uses a category axis. The constructor hooks the parent surface's Rendered
 * event. The first render refreshes the label binding so Convert runs again, and then unhooks.
 * Convert also unhooks once it maps a value.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    using System;
    using System.Globalization;
    using System.Linq;
    using Quasalia.Controls.SciChart.Numerics.CoordinateCalculators;
    using Quasalia.Controls.SciChart.Visuals;
    using Quasalia.Controls.SciChart.Visuals.Annotations;
    using Quasalia.Controls.SciChart.Visuals.Axes;

    internal class PaneHelper : System.Windows.Data.IValueConverter  {
		
        private readonly LineAnnotationWithLabelsBase annotation;
		private readonly ISciChartSurface surface;


		internal PaneHelper(LineAnnotationWithLabelsBase annotation)
		{
		    BuilderInfo.CopyBuilder(annotation, PageScope.CopyBuilder(1711));
		    this.annotation = annotation;
            // The surface is kept so DetachFromSurface unhooks the same surface it hooked.
            surface = this.annotation.ParentSurface;
			surface.Rendered += OnSurfaceRendered;
		}
	
		private void OnSurfaceRendered(object sender, EventArgs e)
		{
            var binding = annotation.GetBindingExpression(LineAnnotationWithLabelsBase.DefaultLabelValueProperty);
            if (binding != null) {
                binding.UpdateTarget();
            }
			
			DetachFromSurface();
		}

		private void DetachFromSurface() {
		    surface.Rendered -= OnSurfaceRendered;
		}


		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
		    // If the value cannot be mapped, it is returned unchanged: null, no X axes, or a
		    // non-category axis or calculator.
		    if (value == null || !annotation.XAxes.Any()){
		        return value;
		    }

		    var categoryAxis = annotation.GetUsedAxis() as ICategoryAxis;
            if (categoryAxis != null) {
				var calculator = categoryAxis.GetCurrentCoordinateCalculator() as ICategoryCoordinateCalculator;
				if (calculator != null) {
					DetachFromSurface();
					// A boxed int is used as is, and anything else is converted with invariant
					// culture, so the string "5" becomes 5 and maps through
					// TransformIndexToData(5).
					var index = (int)(value is int ? value : System.Convert.ChangeType(value, typeof (int), CultureInfo.InvariantCulture));
					return calculator.TransformIndexToData(index);
				}
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
