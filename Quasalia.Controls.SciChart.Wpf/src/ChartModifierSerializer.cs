/*
 * Gives chart modifiers one shared serializer. It adds no property names, so the inherited methods
 * use the empty list set by the base constructor, and typePropertyNames stays null.
 */
using Quasalia.Controls.SciChart.ChartModifiers;

namespace Quasalia.Controls.SciChart.Wpf
{
    
    internal class ChartModifierSerializer : SerializerBase<ChartModifierBase>
    {
        
        private static ChartModifierSerializer instance;
        
        
        internal static ChartModifierSerializer Instance
        {
            get
            {
                ChartModifierSerializer serializer = instance;
                if ((serializer == null))
                {
                    serializer = new ChartModifierSerializer();
                    instance = serializer;
                }
                return serializer;
            }
        }
    }
}
