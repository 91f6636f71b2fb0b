/*
 * EffectBuffer subclass that passes its triangle limit, device and effect to the base constructor;
 * it adds only a vertex-count constant.
 */
namespace App.Rendering.D3D10Buffers
{
    using SharpDX.Direct3D10;

    internal class LineBuffer : EffectBuffer
    {
        private const int MaxVertexCount = 32;

        public LineBuffer(
            int maxTriangleCount, 
            SharpDX.Direct3D10.Device device, 
            Effect effect)
            : base(maxTriangleCount, device, effect)
        {
        }
    }
}
