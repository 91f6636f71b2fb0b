/*
 * Gives renderable series one shared serializer. It adds no property names. SurfaceSerializer uses
 * its collection methods, which depend on the per-item type attribute rather than on property
 * lists.
 */
namespace Quasalia.Controls.SciChart.Wpf
{
    using Quasalia.Controls.SciChart.Visuals.RenderableSeries;

    internal sealed class RenderableSeriesSerializer : SerializerBase<IRenderableSeries>
    {
       
        private static RenderableSeriesSerializer instance;
       
        internal static RenderableSeriesSerializer Instance
        {
            get
            {
                RenderableSeriesSerializer serializer = instance;
                if ((serializer == null))
                {
                    serializer = new RenderableSeriesSerializer();
                    instance = serializer;
                }
                return serializer;
            }
        }
    }
}
