/*
 * Chooses whether a mesh draws as lines, filled, or both.
 */
namespace Quasalia.Controls.ValvoLor.Visuals.RenderableSeries
{
    public enum DrawMeshAs
    {
        
        Wireframe,
        
        SolidMesh,
        
        SolidWireFrame,
    }
}
