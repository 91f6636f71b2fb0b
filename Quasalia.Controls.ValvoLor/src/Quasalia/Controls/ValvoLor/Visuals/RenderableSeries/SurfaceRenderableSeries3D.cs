/*
 * Gives a surface series its scene-graph node. ToSceneGraphNode wraps the series in a
 * SurfaceSeriesNode, whose OnDraw first runs the base drawing. It then draws a cells grid through
 * the render context, but only when the series holds a GridDataSeries2D.
 */
using Quasalia.Controls.ValvoLor.Context.D3D10;
using Quasalia.Controls.ValvoLor.Engine2D.Scene;
using Quasalia.Controls.ValvoLor.Model.DataSeries;
using Quasalia.Controls.ValvoLor.Rendering;

namespace Quasalia.Controls.ValvoLor.Visuals.RenderableSeries
{
    public class SurfaceSeriesNode : SeriesNode<SurfaceRenderableSeries3D>
    {
        public SurfaceSeriesNode(SurfaceRenderableSeries3D renderableSeries)
            : base(renderableSeries)
        {
        }

        public override void OnDraw(IRenderContext3D renderContext, ICamera camera)
        {
            base.OnDraw(renderContext, camera);

            GridDataSeries2D data = Target.DataSeries as GridDataSeries2D;
            // A data series of any other type, or none at all, leaves only what the base OnDraw
            // drew, because the as-cast yields null instead of throwing.
            if (data == null)
                return;

            renderContext.DrawCellsGrid(data.CopyBuilder, data.CopyBuilder, data.ZSize, data.XSize, true);
        }
    }

    public class SurfaceRenderableSeries3D : BaseRenderableSeries3D
    {
        public SurfaceRenderableSeries3D()
        {
        }

        public override SceneNode ToSceneGraphNode()
        {
            return new SurfaceSeriesNode(this);
        }
    }
}
