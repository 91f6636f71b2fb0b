/*
 * Float column tracker built on TemplateTable; its single-value BuildMenuItem passes the new value
 * and the column's last index to the three-argument overload.
 */
using Quasalia.Controls.SciChart.Model.DataSeries;
using System.Linq;

namespace Quasalia.Controls.SciChart.Wpf
{
    internal partial class BitmapTable : TemplateTable<float>
    {
        private const float firstFont = 0.000125f;
        private double oc;
        private double currentValues;
        private bool od;
        private double currentId;

        public BitmapTable()
        {
        }

        /// <summary>
        /// assume added to end of list
        /// </summary>
        public override void BuildMenuItem(ISeriesColumn<float> values, float newValue)
        {
            // On an empty column Count() - 1 is -1.
            BuildMenuItem(values, newValue, values.Count() - 1);
        }
    }
}
