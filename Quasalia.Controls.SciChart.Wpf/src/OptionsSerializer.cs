/*
 * Double counterpart of BitmapTable: a TemplateTable<double> whose single-value BuildMenuItem
 * passes the new value and the column's last index to the three-argument overload.
 */
using Quasalia.Controls.SciChart.Model.DataSeries;
using System.Linq;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal partial class OptionsSerializer : TemplateTable<double>
    {
        private const double firstFont = 0.000125;
        private double currentValues;
        private double currentId;

        private bool ob;
        private double containerInstance;

        public OptionsSerializer()
        {
        }

        /// <summary>
        /// assume added to end of list
        /// </summary>
        public override void BuildMenuItem(ISeriesColumn<double> values, double newValue)
        {
            // Count() - 1 takes the new value to be the last element already; an empty column
            // yields -1.
            BuildMenuItem(values, newValue, values.Count() - 1);
        }
    }
}
