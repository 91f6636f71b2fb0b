/*
 * EffectBuffer subclass whose only member is a constructor forwarding the triangle count, device
 * and effect.
 */
namespace App.Rendering.D3D10Buffers
{
    using SharpDX.Direct3D10;

    internal class PointBuffer : EffectBuffer
    {
        public PointBuffer(
            int triangleCount,
            SharpDX.Direct3D10.Device device,
            Effect effect)
           : base(triangleCount, device, effect)
        {
        }
    }
}
