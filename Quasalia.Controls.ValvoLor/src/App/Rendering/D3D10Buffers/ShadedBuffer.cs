/*
 * Forwards its point count, device and effect to EffectBuffer and exposes a default scale to
 * derived classes.
 */
namespace App.Rendering.D3D10Buffers
{
    using SharpDX.Direct3D10;

    internal class ShadedBuffer : EffectBuffer
    {
        protected const float DefaultScale = 0.5f;

        public ShadedBuffer(
            int pointCount, Device device, Effect effect)
            : base(pointCount, device, effect)
        {
        }
    }
}
