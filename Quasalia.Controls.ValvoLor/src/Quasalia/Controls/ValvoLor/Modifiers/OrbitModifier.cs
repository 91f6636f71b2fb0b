/*
 * A chart modifier over ChartModifier3DBase that adds only a public parameterless constructor.
 */
using System.Windows;
using Quasalia.Controls.SciChart.Utility.Mouse;
using Quasalia.Controls.ValvoLor.Visuals;

namespace Quasalia.Controls.ValvoLor.Modifiers
{
    public class OrbitModifier : ChartModifier3DBase
    {
        public OrbitModifier()
        {
        }
    }
}
